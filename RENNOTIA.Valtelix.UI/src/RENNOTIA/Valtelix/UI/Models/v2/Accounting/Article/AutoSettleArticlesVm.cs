/*
 * Options for an automatic article settlement: optional account codes, date range and amount, plus
 * three separate booleans. The booleans are false by default and can be set in any combination.
 */
namespace RENNOTIA.Valtelix.UI.Models.v2.Accounting.Article;

public sealed class AutoSettleArticlesVm
{
    public long? SubsidiaryAccountCode { get; set; }

    public long? DetailAccountCode { get; set; }

    public long? CostCenterAccountCode { get; set; }

    public long? ProjectAccountCode { get; set; }

    public string? FromDateLocal { get; set; }

    public string? ToDateLocal { get; set; }

    public decimal? Amount { get; set; }

    public bool IsSettleByAmount { get; set; }

    public bool IsSettleByTrackingCode { get; set; }

    public bool IsSettleByTrackingDate { get; set; }
}
