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
    public const string To = "تا";
    public const string ArticleKind = "نوع سند";
    public const string ArticleType = "نوع سند";
    public const string AccountGroup = "گروه حساب";
    public const string LedgerAccount = "کل";
    public const string SubAccount = "معین";
    public const string Detailed = "تفصیل";
    public const string CostCenter = "مرکز هزینه";
    public const string Project = "پروژه";
    public const string CurrencyType = "نوع ارز";
    public const string Description = "شرح";
    public const string Debit = "بدهکار";
    public const string Credit = "بستانکار";
    public const string CurrencyDebitBalance = "مانده بدهکار ارز";
    public const string CurrencyCreditBalance = "مانده بستانکار ارز";
    public const string CurrencyDebit = "بدهکار ارز";
    public const string CurrencyCredit = "بستانکار ارز";
    public const string TotalDebit = "جمع بدهکار";
    public const string TotalCredit = "جمع بستانکار";
    public const string BalanceDebit = "مانده بدهکار";
    public const string BalanceCredit = "مانده بستانکار";
}
