/*
 * Describes a sale model in two layers. SaleModelHeaderDto holds its flat settings: document
 * types, cash desk, service charge, cash limit, one boolean for each payment kind and one for each
 * of seven price lists. SaleModelDto extends the header with the users, POS devices and wallets
 * linked to the model, as code and name pairs, plus a default payment. The seven HasPriceList
 * flags are numbered 0 to 6, the same way as the seven Price fields of a price-list command.
 */
using RENNOTIA.Valtelix.Application.DTOs.General.KeyValue;
using RENNOTIA.Valtelix.Application.Models;

namespace RENNOTIA.Valtelix.Application.DTOs.Sale.SaleModel;

public class SaleModelDto : SaleModelHeaderDto
{
    /// <summary>
    /// The three lists and DefaultPayment start as null! so the compiler accepts them as
    /// non-nullable, but each is null until a caller assigns it.
    /// </summary>
    public IEnumerable<CodeNameModel> Users { get; set; } = null!;
    public IEnumerable<CodeNameModel> Poses { get; set; } = null!;
    public IEnumerable<CodeNameModel> Wallets { get; set; } = null!;
    public SaleModelDefaultPaymentDto DefaultPayment { get; set; } = null!;
}

public class SaleModelHeaderDto
{
    public short Code { get; set; }
    public string Name { get; set; }
    public int DocumentTypeCode { get; set; }
    public int CashDeskCode { get; set; }
    public short? ShoppingCenterCode { get; set; }
    public string? DocumentTypeName { get; set; }
    /// <summary>
    /// The reserve document type code is nullable, but the matching name is declared non-nullable
    /// and has no initializer.
    /// </summary>
    public int? ReserveDocumentTypeCode { get; set; }
    public string ReserveDocumentTypeName { get; set; }
    public bool HasServiceCharge { get; set; }
    public bool ServiceChargeIsPercent { get; set; }
    public decimal ServiceChargeAmount { get; set; }
    /// <summary>
    /// Null means no maximum cash amount is stored.
    /// </summary>
    public decimal? MaxCashAmount { get; set; }
    public bool CanPayByCash { get; set; }
    public bool CanPayByPos { get; set; }
    public bool CanPayByGateway { get; set; }
    public bool CanPayByWallet { get; set; }
    public bool CanPayByDebit { get; set; }
    public bool HasPriceList0 { get; set; }
    public bool HasPriceList1 { get; set; }
    public bool HasPriceList2 { get; set; }
    public bool HasPriceList3 { get; set; }
    public bool HasPriceList4 { get; set; }
    public bool HasPriceList5 { get; set; }
    public bool HasPriceList6 { get; set; }
    public bool HasTrackingCode { get; set; }
    public bool IsAllUser { get; set; }
    public bool IsAllPos { get; set; }
}
