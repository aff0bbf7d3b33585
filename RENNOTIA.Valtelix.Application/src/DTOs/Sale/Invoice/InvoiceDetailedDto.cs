/*
 * Holds one invoice as a flat record: header numbers and dates, currency, store, customer and
 * marketer, document-type flags, summed line amounts, state names and tax-submission fields. It
 * has no logic, so each value is exactly what the code that fills it puts there. Nothing in the
 * class relates one member to another, so a maintainer cannot rely on the type to keep related
 * fields consistent.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Sale.Invoice;

public class InvoiceDetailedDto
{
    public long FactorSerial { get; set; }
    public long FactorNumber { get; set; }
    /// <summary>
    /// FactorDatePersian and FactorDate are set independently, so nothing keeps the text in line
    /// with the DateTime. FactorDate stays null when no date is assigned, and the string members,
    /// which have no initializer, start as null.
    /// </summary>
    public string FactorDatePersian { get; set; }
    public DateTime? FactorDate { get; set; }
    public string FactorTime { get; set; }
    public int Year { get; set; }
    public long CurrencyCode { get; set; }
    /// <summary>
    /// CurrencyRate is a plain decimal, so it reads 0 rather than null when it is never set.
    /// </summary>
    public decimal CurrencyRate { get; set; }
    public string CurrencyName { get; set; }
    public int CurrencyDecimalCount { get; set; }
    public bool IsBaseCurrency { get; set; }
    public long AccDocumentCode { get; set; }
    public long StoreCode { get; set; }
    public string StoreName { get; set; }
    public string DeviceName { get; set; }
    public int CountDetail { get; set; }
    /// <summary>
    /// The sums and totals are nullable, so null means no value was supplied and is not the same as
    /// zero. C# lifted arithmetic carries null through: 5 + null gives null, not 5, so code that
    /// adds these values must coalesce first.
    /// </summary>
    public decimal? SumTaxDetail { get; set; }
    public decimal? SumTollDetail { get; set; }
    public decimal? SumValueAdded { get; set; }
    public decimal? SumDiscountDetail { get; set; }
    public decimal? SumPriceIn { get; set; }
    public decimal? SumPriceOut { get; set; }
    public decimal? SumPriceInOut { get; set; }
    public decimal? TotalPrice { get; set; }
    public decimal? TotalPriceIn { get; set; }
    public decimal? TotalPriceOut { get; set; }
    /// <summary>
    /// The sale system and parent codes are nullable, so a missing sale system is null rather than
    /// 0.
    /// </summary>
    public long? SaleSystemCode { get; set; }
    public string SaleSystemName { get; set; }
    public long? SaleSystemParentCode { get; set; }
    public string SaleSystemParentName { get; set; }
    public string CustomerName { get; set; }
    public long CustomerCode { get; set; }
    public string CustomerTypeName { get; set; }
    public string CustomerDesc { get; set; }
    public string CustomerMobile { get; set; }
    public string CustomerEmail { get; set; }
    public string CustomerAddress { get; set; }
    public string CustomerNationalCode { get; set; }
    public string CustomerGroupName { get; set; }
    public string CustomerNameWithDesc { get; set; }
    public long Customer2Code { get; set; }
    public string Customer2Name { get; set; }
    public long CustomerMoainCode { get; set; }
    public long CustomerTafsilCode { get; set; }
    public long MarketerCode { get; set; }
    public string MarketerName { get; set; }
    public long? PosSystemCode { get; set; }
    public bool IsCertain { get; set; }
    public long? ShoppingCenterCode { get; set; }
    public string ShoppingCenterName { get; set; }
    public string Summery { get; set; }
    public string ProductDeliveryAddress { get; set; }
    public string FactorDeliveryAddress { get; set; }
    public string FactorRegDate { get; set; }
    public string FactorRegDateLocal { get; set; }
    public string FactorEditDate { get; set; }
    public string FactorEditDateLocal { get; set; }
    public string FactorEditTime { get; set; }
    public long BranchCode { get; set; }
    public bool IsShop { get; set; }
    public string DocumentTypeName { get; set; }
    public bool IsSaleDocument { get; set; }
    public bool IsEffectInventory { get; set; }
    public bool CanSubmitDocument { get; set; }
    public long StateInOut { get; set; }
    public string DocumentTypeSummery { get; set; }
    public bool BaseRequire { get; set; }
    public int CountNoRial { get; set; }
    public int __RowNo_ { get; set; }
    public long __RC { get; set; }
    /// <summary>
    /// GhT_In, GhT_Out and FixedPrice are nullable decimals, like the sums above.
    /// </summary>
    public decimal? GhT_In { get; set; }
    public decimal? GhT_Out { get; set; }
    public decimal? FixedPrice { get; set; }
    public int FactorState { get; set; }
    public string UserNameInsertDocument { get; set; }
    public long FactorTypeParentCode { get; set; }
    public string StateName { get; set; }
    public string ConfirmStateName { get; set; }
    public bool isConfirm { get; set; }
    public long? BaseDocumentCode { get; set; }
    public string CustomerComment { get; set; }
    public string EtcTel { get; set; }
    public string ActionState { get; set; }
    public string TaxSerialNumber { get; set; }
    public string ReferencedTaxSerialNumber { get; set; }
    public string TaxReferenceNumber { get; set; }
    public string TmpTaxId { get; set; }
    /// <summary>
    /// ErrorMessage and ErrorCount are separate members, so a count above zero does not guarantee
    /// that a message text is present.
    /// </summary>
    public string ErrorMessage { get; set; }
    public int ErrorCount { get; set; }
    public int TaxPayersInvoiceType { get; set; }
    public string TaxPayersInvoiceTypeName { get; set; }
    public int TaxPayersInvoiceTemplate { get; set; }
    public string TaxPayersInvoiceTemplateName { get; set; }
    public string SettlementTypeName { get; set; }
    public bool TaxPayersIsControled { get; set; }
}
