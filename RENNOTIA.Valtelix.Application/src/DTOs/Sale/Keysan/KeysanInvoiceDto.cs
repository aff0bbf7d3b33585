/*
 * Describes one outgoing invoice: header values, buyer, seller and customs fields, and the lists
 * of items and payments. Required strings and both lists are declared non-null but start as null
 * at runtime.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Sale.Keysan;

public class KeysanInvoiceDto
{
    public string InvoiceNumber { get; set; } = null!;
    public string InvoiceDate { get; set; } = null!;
    /// <summary>
    /// InvoiceTime is a TimeSpan and UniqueId is a Guid, so unset they read TimeSpan.Zero and
    /// Guid.Empty rather than null.
    /// </summary>
    public TimeSpan InvoiceTime { get; set; }
    public int SaleType { get; set; }
    public string? ReferenceTaxSerialNumber { get; set; }
    public int InvoiceType { get; set; }
    public int InvoicePattern { get; set; }
    public int InvoiceSubject { get; set; }
    public int PaymentType { get; set; }
    public Guid UniqueId { get; set; }
    public int? SellerBranch { get; set; }
    public int? BuyerType { get; set; }
    public string? BuyerCompanyName { get; set; }
    public string? BuyerFirstName { get; set; }
    public string? BuyerLastName { get; set; }
    public string? BuyerNationalCode { get; set; }
    public string? BuyerEconomicCode { get; set; }
    public string? BuyerPassportNumber { get; set; }
    public string? BuyerPostalCode { get; set; }
    public string? BuyerPhoneNumber { get; set; }
    public string? SellerCustomsDeclarationNumber { get; set; }
    public string? SellerCustomsLicenseNumber { get; set; }
    public string? SellerContractRegistrationNumber { get; set; }
    public int? FlightType { get; set; }
    public string? PassengerNationalCode { get; set; }
    public decimal? CreditPaymentAmount { get; set; }
    public string? BillId { get; set; }
    public decimal? Tax17 { get; set; }
    public string? CustomsDeclarationCottageNumber { get; set; }
    /// <summary>
    /// CustomsDeclarationCottageDate is an int? rather than a DateTime, so the date is kept as a
    /// number.
    /// </summary>
    public int? CustomsDeclarationCottageDate { get; set; }
    public string? Description { get; set; }
    /// <summary>
    /// The null! initializers only silence the compiler. Both lists are null until assigned, and
    /// enumerating either one before then throws NullReferenceException.
    /// </summary>
    public List<KeysanInvoiceItemDto> InvoiceItems { get; set; } = null!;
    public List<KeysanInvoicePeymentDto> InvoicePayments { get; set; } = null!;
}
