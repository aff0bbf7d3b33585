/*
 * Describes an invoice with camel-case member names. The header carries subject, type, pattern,
 * totals, settlement method and customs fields, and it nests one buyer, a list of line items and a
 * list of payments. Many totals are nullable decimals, so a missing amount stays distinct from
 * zero. Dates are carried as strings rather than DateTime values, so their format is set by
 * whatever code fills them.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Sale.Taxa;

/// <summary>
/// Header totals are not computed from stuffList or paymentList; any agreement between them depends
/// on the code that fills the object.
/// </summary>
public class taxainvoicedto {
    public string id { get; set; }
    public int invoiceSubject { get; set; }
    public int invoiceType { get; set; }
    public int invoicePattern { get; set; }
    public decimal? totalAmountBeforeDiscount { get; set; }
    public decimal? totalAmountAfterDiscount { get; set; }
    public decimal? totalVatAmount { get; set; }
    public decimal? totalDiscount { get; set; }
    public decimal? totalDitotalVatAmountsCount { get; set; }
    public decimal? totalOtherTaxAndFees { get; set; }
    public decimal? totalInvoiceAmount { get; set; }
    public int settlementMethod { get; set; }
    public decimal? cashAmount { get; set; }
    public decimal? loanAmount { get; set; }
    public decimal? totalVatPayment { get; set; }
    public decimal? tax17Amount { get; set; }
    public string customs_License_Number { get; set; }
    public string code_Customs { get; set; }
    public string cottageNumber { get; set; }
    public string cottageDate { get; set; }
    /// <summary>
    /// Nullable long, so an absent contract number is null rather than zero.
    /// </summary>
    public long? contractRegistrationNumber { get; set; }
    public decimal? totalNetWeight { get; set; }
    public long? totalRialValue { get; set; }
    public long? totalCurrencyValue { get; set; }
    /// <summary>
    /// Held as text, so no date parsing or range check happens on assignment.
    /// </summary>
    public string invoiceDateTime { get; set; }
    public string innerSerial { get; set; }
    public string referenceTaxId { get; set; }
    public taxaBuyerDto buyer { get; set; }
    public List<taxaStaffListdto> stuffList { get; set; }
    public List<taxaPaymentListDto> paymentList { get; set; }
}

public class taxaBuyerDto {
    /// <summary>
    /// Nullable, so an unknown buyer type stays null instead of defaulting to zero.
    /// </summary>
    public int? taxPayerType { get; set; }
    public string nationalCode { get; set; }
    public string economicCode { get; set; }
    public string postalCode { get; set; }
}

/// <summary>
/// One invoice line item; money amounts are non-nullable decimals that default to zero when unset,
/// while currency and weight fields are nullable.
/// </summary>
public class taxaStaffListdto {
    public string govId { get; set; }
    public string stuffDescription { get; set; }
    public string measurementUnit { get; set; }
    public decimal fee { get; set; }
    /// <summary>
    /// Quantity is a string while the amounts are decimals, so any arithmetic on it needs parsing
    /// first.
    /// </summary>
    public string quantity { get; set; }
    public decimal amountBeforeDiscount { get; set; }
    public decimal discount { get; set; }
    public decimal amountAfterDiscount { get; set; }
    public decimal vatRate { get; set; }
    public decimal vatAmount { get; set; }
    public decimal othertaxandfeestitle { get; set; }
    public decimal otherTaxAndFeesRate { get; set; }
    public decimal otherTaxAndFeesAmount { get; set; }
    public string otherLegalFundsTitle { get; set; }
    public decimal otherLegalFundsRate { get; set; }
    public decimal currencyAmount { get; set; }
    public decimal otherLegalFundsAmount { get; set; }
    public decimal cashPaymentAmount { get; set; }
    public decimal vatPaymentAmount { get; set; }
    public decimal totalStuffAmount { get; set; }
    public decimal? netWeight { get; set; }
    public decimal currencyFee { get; set; }
    public string currencyType { get; set; }
    public decimal? exchangeRate { get; set; }
    public decimal? currencyWage { get; set; }
    public decimal? rialValue { get; set; }
    public decimal? currencyValue { get; set; }
    /// <summary>
    /// These three are held as strings, unlike the decimal amounts around them, so numeric use
    /// needs parsing.
    /// </summary>
    public string constructionFee { get; set; }
    public string sellerProfit { get; set; }
    public string brokerage { get; set; }
    public decimal? totalConsproBro { get; set; }
    public long? brokerageContractRegistrationNumber { get; set; }
}

/// <summary>
/// One payment entry; every identifier is a nullable long, so a missing number stays null, and only
/// the amount is non-nullable and defaults to zero when unset.
/// </summary>
public class taxaPaymentListDto {
    public int? paymentMethod { get; set; }
    public long? switchNumber { get; set; }
    public long? acceptorNumber { get; set; }
    public long? terminalNumber { get; set; }
    public long? traceNumber { get; set; }
    public long? panNumber { get; set; }
    public long? payerId { get; set; }
    /// <summary>
    /// Payment date as a string, not a numeric or DateTime value.
    /// </summary>
    public string paymentDate { get; set; }
    public decimal paymentAmount { get; set; }
}
