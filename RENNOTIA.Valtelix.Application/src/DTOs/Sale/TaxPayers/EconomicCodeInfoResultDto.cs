namespace RENNOTIA.Valtelix.Application.DTOs.Sale.TaxPayers;

/// <summary>
/// Taxpayer details returned for an economic code lookup.
/// </summary>
public class EconomicCodeInfoResultDto {
    public string NameTrade { get; set; }            //نام بازرگانی
    public string TaxpayerStatus { get; set; }       //فعال
    public string TaxpayerType { get; set; }      // شخص حقیقی||حقوقی
    public string PostalcodeTaxpayer { get; set; } //کد پستی مودی
    public string AddressTaxpayer { get; set; } //ادرس مودی
}
