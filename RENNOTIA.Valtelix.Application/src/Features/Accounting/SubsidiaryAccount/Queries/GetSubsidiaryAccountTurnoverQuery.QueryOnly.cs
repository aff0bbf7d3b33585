/*
 * Request for a paged list of subsidiary-account turnovers. It uses the same filters as the
 * turnover-action query, including local date strings, ranges and nullable type, state and issuer
 * sets. Filter, Sort and PageNo come from FilterModel.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.SubsidiaryAccount;
using RENNOTIA.Valtelix.Application.Enums.Accounting;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Enums;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.SubsidiaryAccount.Queries;

public class GetSubsidiaryAccountTurnoverQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<SubsidiaryAccountTurnoverDto>>>
{
    public long? GroupAccountCode { get; set; }
    public long? LedgerAccountCode { get; set; }
    public long? DetailAccountCode { get; set; }
    public long? CostCenterAccountCode { get; set; }
    public long? ProjectAccountCode { get; set; }
    /// <summary>
    /// A local-format string; the handler converts it with GetSystemDate before passing it on.
    /// </summary>
    public string? FromDateLocal { get; set; }
    public string? ToDateLocal { get; set; }
    public long? FromNumber { get; set; }
    public long? ToNumber { get; set; }
    public short? FromFiscalYear { get; set; }
    public short? ToFiscalYear { get; set; }
    public bool? IsFinalized { get; set; }
    public bool HasTurnover { get; set; }
    public bool HasBalance { get; set; }

    /// <summary>
    /// Nullable; forwarded to the repository as-is.
    /// </summary>
    public IEnumerable<AccDocumentType>? Types { get; set; }
    public IEnumerable<DocumentStateTurnover>? States { get; set; }
    public IEnumerable<SystemModule>? IssuerSystems { get; set; }
}
