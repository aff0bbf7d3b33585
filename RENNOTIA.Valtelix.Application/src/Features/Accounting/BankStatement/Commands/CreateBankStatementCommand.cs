/*
 * MediatR request carrying the bank statement parameter fields it inherits, answered with a
 * response holding a long.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.BankStatement;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.BankStatement.Commands;

public class CreateBankStatementCommand : BankStatementParamDto, IRequest<BaseCommandResponse<long>>
{
}
