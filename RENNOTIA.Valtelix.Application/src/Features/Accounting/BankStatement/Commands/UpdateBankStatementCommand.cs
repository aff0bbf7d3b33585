/*
 * Update request for a bank statement: the inherited parameter fields plus the code identifying
 * which statement.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.BankStatement;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.BankStatement.Commands;

public class UpdateBankStatementCommand : BankStatementParamDto, IRequest<BaseCommandResponse<bool>>
{
    public long Code { get; set; }
}
