/*
 * Models an invoice payload with camelCase members. taxainvoicedto holds header totals, the
 * settlement method, customs and contract fields, one buyer, a list of goods lines and a list of
 * payments. Most header amounts are nullable decimals, so an unset total stays null, while the
 * date-time, serial and reference fields are strings. taxaStaffListdto holds per-line fee,
 * quantity, discount, VAT, other tax, legal fund and currency values. taxaPaymentListDto holds one
 * payment's method, switch, terminal and trace numbers, date and amount.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Sale.Taxa;

public class taxainvoicedto
{
    /// <summary>
    /// Initialized with null!, like the other reference fields marked that way here, so it is null
    /// until assigned.
    /// </summary>
    public string id { get; set; } = null!;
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
    public long? contractRegistrationNumber { get; set; }
    public decimal? totalNetWeight { get; set; }
    /// <summary>
    /// totalRialValue and totalCurrencyValue are nullable longs, while the other header totals are
    /// decimals.
    /// </summary>
    public long? totalRialValue { get; set; }
    public long? totalCurrencyValue { get; set; }
    /// <summary>
    /// A string, not a DateTime, so its format is whatever the code filling it writes.
    /// </summary>
    public string invoiceDateTime { get; set; } = null!;
    public string innerSerial { get; set; } = null!;
    public string referenceTaxId { get; set; } = null!;
    /// <summary>
    /// The buyer and both lists start as null! rather than empty, so none of them can be enumerated
    /// or dereferenced until assigned.
    /// </summary>
    public taxaBuyerDto buyer { get; set; } = null!;
    public List<taxaStaffListdto> stuffList { get; set; } = null!;
    public List<taxaPaymentListDto> paymentList { get; set; } = null!;
}

public class taxaBuyerDto
{
    public int? taxPayerType { get; set; }
    public string nationalCode { get; set; }
    public string economicCode { get; set; }
    public string postalCode { get; set; }
}

public class taxaStaffListdto
{
    public string govId { get; set; } = null!;
    public string stuffDescription { get; set; } = null!;
    public string measurementUnit { get; set; } = null!;
    public decimal fee { get; set; }
    /// <summary>
    /// quantity is a string while fee and the amounts are decimals, so it has to be parsed before
    /// any arithmetic.
    /// </summary>
    public string quantity { get; set; } = null!;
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
    /// <summary>
    /// The weight and currency values from here on are mostly nullable and can stay null.
    /// currencyType is non-nullable only by its annotation.
    /// </summary>
    public decimal? netWeight { get; set; }
    public decimal currencyFee { get; set; }
    public string currencyType { get; set; } = null!;
    public decimal? exchangeRate { get; set; }
    public decimal? currencyWage { get; set; }
    public decimal? rialValue { get; set; }
    public decimal? currencyValue { get; set; }
    public string constructionFee { get; set; }
    public string sellerProfit { get; set; }
    public string brokerage { get; set; }
    public decimal? totalConsproBro { get; set; }
    public long? brokerageContractRegistrationNumber { get; set; }
}

public class taxaPaymentListDto
{
    /// <summary>
    /// Every payment field is nullable except paymentAmount, which defaults to 0.
    /// </summary>
    public int? paymentMethod { get; set; }
    public long? switchNumber { get; set; }
    public long? acceptorNumber { get; set; }
    public long? terminalNumber { get; set; }
    public long? traceNumber { get; set; }
    /// <summary>
    /// The card, terminal and trace numbers are long values, so any leading zeros in them can't be
    /// kept.
    /// </summary>
    public long? panNumber { get; set; }
    public long? payerId { get; set; }
    public string paymentDate { get; set; }
    public decimal paymentAmount { get; set; }
}
