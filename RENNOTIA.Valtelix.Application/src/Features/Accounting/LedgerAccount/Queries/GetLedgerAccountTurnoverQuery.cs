/*
 * Carries the same selection criteria as a MediatR request whose handler replies with a
 * BaseCommandResponse wrapping a ResultSet of LedgerAccountTurnoverDto rows. The class adds only
 * properties to its FilterModel base.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.LedgerAccount;
using RENNOTIA.Valtelix.Application.Enums.Accounting;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Enums;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.LedgerAccount.Queries;

/// <summary>
/// Paged turnover query. Sort, PageNo and Filter come from the FilterModel base. The selection
/// fields mirror GetLedgerAccountTurnoverActionQuery, so change both together.
/// </summary>
public class GetLedgerAccountTurnoverQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<LedgerAccountTurnoverDto>>>
{
    public long? GroupAccountCode { get; set; }
    public long? SubsidiaryAccountCode { get; set; }
    public long? DetailAccountCode { get; set; }
    public long? CostCenterAccountCode { get; set; }
    public long? ProjectAccountCode { get; set; }
    public string FromDateLocal { get; set; }
    public string ToDateLocal { get; set; }
    /// <summary>
    /// Both numeric ranges accept any pair of values, since nothing here requires FromNumber to be
    /// at most ToNumber, or FromFiscalYear at most ToFiscalYear.
    /// </summary>
    public long? FromNumber { get; set; }
    public long? ToNumber { get; set; }
    public short? FromFiscalYear { get; set; }
    public short? ToFiscalYear { get; set; }
    public bool? IsFinalized { get; set; }
    public bool HasTurnover { get; set; }
    public bool HasBalance { get; set; }
    /// <summary>
    /// Types, States and IssuerSystems are never initialized here, so each stays null unless the
    /// caller sets it.
    /// </summary>
    public IEnumerable<AccDocumentType> Types { get; set; }
    public IEnumerable<DocumentStateTurnover> States { get; set; }
    public IEnumerable<SystemModule> IssuerSystems { get; set; }
    public string SelectionCriteria { get; set; }
}
