/*
 * Carries the inputs for listing articles by settlement state. It adds account codes, a debit or
 * credit side, a date range, a settled flag and an amount to FilterModel.
 */
using RENNOTIA.Valtelix.Application.Enums.Accounting;
using RENNOTIA.Valtelix.Application.Models;

namespace RENNOTIA.Valtelix.UI.Models.v2.Accounting.Article;

public sealed class ArticleBySettlementStateVm : FilterModel
{
    /// <summary>
    /// Non-nullable, so it is 0 unless set, unlike the optional account codes below.
    /// </summary>
    public long SubsidiaryAccountCode { get; set; }

    public long? DetailAccountCode { get; set; }

    public long? CostCenterAccountCode { get; set; }

    public long? ProjectAccountCode { get; set; }

    public DebitCreditType ArticleType { get; set; }

    public string? FromDateLocal { get; set; }

    public string? ToDateLocal { get; set; }

    public bool? IsSettled { get; set; }

    public decimal? Amount { get; set; }

    /// <summary> متن جستجو </summary>
    public string? SelectionCriteria { get; set; }
}
