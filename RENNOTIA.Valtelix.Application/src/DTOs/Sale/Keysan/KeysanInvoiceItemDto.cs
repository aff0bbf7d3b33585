namespace RENNOTIA.Valtelix.Application.DTOs.Sale.Keysan;

/// <summary>
/// One line of an invoice for tax submission, filled from a TaxDetail line (sstid, am, mu, fee,
/// dis, vra, vam, odr, odam ...). The three customs values stay null when the line has none.
/// </summary>
public class KeysanInvoiceItemDto
{
    public int? CommodityType { get; set; }
    public string? CommodityCode { get; set; }
    public decimal Amount { get; set; }
    public int UnitType { get; set; }
    public int MoneyType { get; set; }
    public decimal UnitPrice { get; set; }
    public decimal Discount { get; set; }
    public decimal TaxPercent { get; set; }
    public decimal TaxPrice { get; set; }
    public decimal DutyPercent { get; set; }
    public decimal DutyPrice { get; set; }
    public string? DutyTitle { get; set; }
    public decimal CurrencyAmount { get; set; }
    public string? OtherLegalFundsTitle { get; set; }
    public decimal OtherLegalFundsPercent { get; set; }
    public decimal OtherLegalFundsPrice { get; set; }
    public decimal ConstructionWages { get; set; }
    public decimal SaleProfit { get; set; }
    public decimal BrokerCommission { get; set; }
    public string? BrokerContractNumber { get; set; }
    public decimal? NetWeight { get; set; }
    public decimal? StuffCurrencyValue { get; set; }
    public decimal? StuffIRRValue { get; set; }
}
