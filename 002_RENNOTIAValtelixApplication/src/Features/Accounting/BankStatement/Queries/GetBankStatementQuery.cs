using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.BankStatement;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.BankStatement.Queries;

/// <summary>
/// Fetches a single bank statement by its code.
/// </summary>
public class GetBankStatementQuery : IRequest<BaseCommandResponse<BankStatementDto>>
{
    public long Code { get; set; }
}
