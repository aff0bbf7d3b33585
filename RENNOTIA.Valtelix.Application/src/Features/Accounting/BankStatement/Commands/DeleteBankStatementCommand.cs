/*
 * Carries the code of one bank statement; its reply holds a boolean.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.BankStatement.Commands;

public class DeleteBankStatementCommand : IRequest<BaseCommandResponse<bool>>
{
    public long Code { get; set; }
}
