/*
 * Request carrying a batch of item parameters for one bank statement, plus a local start date
 * string; the items and date default to empty, not null.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.BankStatement;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.BankStatement.Commands;

public class SaveBankStatementItemsCommand : IRequest<BaseCommandResponse<bool>>
{
    public IEnumerable<BankStatementItemParamDto> Items { get; set; } = [];
    public long BankStatementCode { get; set; }
    public string StartDateLocal { get; set; } = string.Empty;
}
