namespace UI.Classes;

/// <summary>
/// Labels of the accounting report screens (Views/Accounting/ReportTurnover.cshtml). Where the
/// compiled copies of that screen label the same field or grid column, the text is theirs; the
/// others follow the name and the field they label.
/// </summary>
public static class UIText
{
    public const string FromDate = "از تاریخ";
    public const string ToDate = "تا تاریخ";
    public const string ToBase = "تا";
    public const string ArticleKind = "نوع سند";
    public const string ArticleType = "نوع سند";
    public const string NormalAccount = "گروه حساب";
    public const string LedgerAccount = "کل";
    public const string SubAccount = "معین";
    public const string Detailed = "تفصیل";
    public const string AreaCostCenter = "مرکز هزینه";
    public const string ProjectProgress = "پروژه";
    public const string CurrencyType = "نوع ارز";
    public const string BillDescription = "شرح";
    public const string DebitOfferNoCurrency = "بدهکار";
    public const string CreditNoBatchTypes = "بستانکار";
    public const string MoneyDebitBalance = "مانده بدهکار ارز";
    public const string CreditBalanceMoney = "مانده بستانکار ارز";
    public const string DebitCurrencyItems = "بدهکار ارز";
    public const string CreditPropertyMoney = "بستانکار ارز";
    public const string TotalDebit = "جمع بدهکار";
    public const string TotalDebt = "جمع بستانکار";
    public const string BalanceDebit = "مانده بدهکار";
    public const string Creditor = "مانده بستانکار";
}
