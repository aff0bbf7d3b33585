/*
 * Summarises an invoice header: numbers, dates, currency, totals, correspondent, issuer and sale
 * model. DateLocal and RegDateLocal are computed from Date and RegDate on each read through the
 * GetSystemDate extension from Utils.
 */
using Utils;

namespace RENNOTIA.Valtelix.Application.DTOs.Sale.ShopInvoice;

public class ShopInvoiceHeaderDto
{
    public long Serial { get; set; }
    public long Number { get; set; }
    public DateTime Date { get; set; }
    /// <summary>
    /// DateLocal has no setter, so it cannot be assigned and is always derived from the current
    /// Date.
    /// </summary>
    public string DateLocal => Date.GetSystemDate();
    public string Time { get; set; } = null!;
    public short FiscalYear { get; set; }
    public long CurrencyTypeCode { get; set; }
    public string? CurrencyTypeName { get; set; }
    public long? AccDocumentNumber { get; set; }
    public decimal SumTax { get; set; }
    public decimal SumToll { get; set; }
    public decimal SumDiscount { get; set; }
    public decimal SumNetPrice { get; set; }
    public string? CorrespondentName { get; set; }
    public long CorrespondentCode { get; set; }
    public string? CorrespondentTitle { get; set; }
    public string? DocumentTypeName { get; set; }
    public string? IssuerUserName { get; set; }
    public int IssuerUserCode { get; set; }
    public string? Summary { get; set; }
    /// <summary>
    /// If RegDate is never set it stays DateTime.MinValue, and RegDateLocal is then computed from
    /// that value.
    /// </summary>
    public DateTime RegDate { get; set; }
    public string RegDateLocal => RegDate.GetSystemDate();
    public short? SaleModelCode { get; set; }
    public string? SaleModelName { get; set; }
    public string? SaleSystemName { get; set; }
}
