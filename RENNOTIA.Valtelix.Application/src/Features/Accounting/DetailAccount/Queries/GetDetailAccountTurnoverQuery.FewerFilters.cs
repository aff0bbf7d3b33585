/*
 * MediatR query that joins the filter fields inherited from FilterModel with detail account
 * turnover criteria. It answers with a command response wrapping a result set of turnover rows.
 * The account codes, document numbers, fiscal years and finalized flag are nullable, so each one
 * can be left unset. The date bounds are plain strings, and the turnover and balance flags always
 * carry a value.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.DetailAccount;
using RENNOTIA.Valtelix.Application.Enums.Accounting;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Enums;
using RENNOTIA.Valtelix.Domain.Enums.Accounting;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.DetailAccount.Queries;

public class GetDetailAccountTurnoverQuery: FilterModel, IRequest<BaseCommandResponse<ResultSet<DetailAccountTurnoverDto>>>
{
    public DetailAccountLevel Level { get; set; }

    #region هر یک از حسابهای کل، معین و تفصیل بصورت جداگانه انتخاب و یا نباشند
    public long? GroupAccountCode { get; set; }

    public long? LedgerAccountCode { get; set; }

    public long? SubsidiaryAccountCode { get; set; }

    public long? DetailAccountCode { get; set; }
    #endregion

    public long? CostCenterAccountCode { get; set; }

    public long? ProjectAccountCode { get; set; }

    public string FromDateLocal { get; set; }

    public string ToDateLocal { get; set; }

    public long? FromNumber { get; set; }

    public long? ToNumber { get; set; }

    public short? FromFiscalYear { get; set; }

    public short? ToFiscalYear { get; set; }

    public bool? IsFinalized { get; set; }

    public bool HasTurnover { get; set; }

    public bool HasBalance { get; set; }

    /// <summary>
    /// Document types, states and issuer systems are collections, so a caller can pass several
    /// values for each.
    /// </summary>
    public IEnumerable<AccDocumentType> Types { get; set; }

    public IEnumerable<DocumentStateTurnover> States { get; set; }

    public IEnumerable<SystemModule> IssuerSystems { get; set; }
}
