using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.Article;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.BankStatement;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.BankStatement.Queries;

/// <summary>
/// Inherits paging and footer settings from ActionFooterModel; the handler returns the matching
/// statement lines for one statement.
/// </summary>
public class GetBankStatementItemActionQuery : ActionFooterModel, IRequest<BaseCommandResponse<BankStatementItemActionDto>>
{
    public long BankStatementCode { get; set; }
    public string FromDateLocal { get; set; }
    public string ToDateLocal { get; set; }
    /// <summary>
    /// Null leaves lines unfiltered by link state; true or false keeps only linked or only unlinked
    /// lines.
    /// </summary>
    public bool? HasBankDiscrepancyLink { get; set; }
    public string SelectionCriteria { get; set; }
}
