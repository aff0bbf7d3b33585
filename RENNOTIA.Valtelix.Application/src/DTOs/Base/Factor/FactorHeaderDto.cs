/*
 * Carries document header data between layers. FactorHeaderDto holds the full header: identity
 * (serial, fiscal year, number), correspondent details, store, currency, tax-payer fields and
 * summed amounts. FactorHeaderLiteDto keeps only the date, time, parent type code, serial and
 * fiscal year. Neither class has behaviour, so every value comes from whoever builds the object.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Base.Factor;

public class FactorHeaderDto
{
    public long Serial { get; set; }
    public long FiscalYear { get; set; }
    public long Number { get; set; }
    public long? ReferenceCode { get; set; }
    public int DocumentTypeCode { get; set; }
    public int DocumentTypeParentCode { get; set; }

    public long CorrespondentCode { get; set; }
    public string? CorrespondentName { get; set; }
    public string? CorrespondentTitle { get; set; }
    public string? CorrespondentTel { get; set; }
    public string? CorrespondentMobileNo { get; set; }
    public string? CorrespondentNationalCode { get; set; }

    public long? Correspondent2Code { get; set; }
    public string? Summary { get; set; }
    public DateTime Date { get; set; }
    public string? DateLocal { get; set; }
    public string? Time { get; set; }
    public short? ShoppingCenterCode { get; set; }
    public long? MarketerCode { get; set; }
    /// <summary>
    /// Defaults to -1 rather than the long default of 0, so a header whose store is never assigned
    /// carries -1.
    /// </summary>
    public long StoreCode { get; set; } = -1;
    public string? StoreName { get; set; }
    public long? PosCashDeskCode { get; set; }
    public long? ToStoreCode { get; set; }
    public bool IsQtyRegistration { get; set; }
    public long CurrencyTypeCode { get; set; }
    /// <summary>
    /// Defaults to 1 rather than the decimal default of 0, so a header created without a rate holds
    /// a rate of one.
    /// </summary>
    public decimal CurrencyRate { get; set; } = 1;
    public bool IsCertained { get; set; }

    public string? DeviceName { get; set; }
    public long? SaleSystemCode { get; set; }
    public long? SaleSystemParentCode { get; set; }
    public bool IsCanceled { get; set; }
    public int ActionState { get; set; }

    public string? TaxPayersId { get; set; }
    public short TaxPayersTemplateCode { get; set; }
    public short TaxPayersTypeCode { get; set; }
    public string? TaxPayersTrackingId { get; set; }
    public string? TaxPayersReferenceId { get; set; }
    public long SettlementTypeCode { get; set; }

    public DateTime RegDate { get; set; }
    public string? RegDateLocal { get; set; }
    public string? DocumentTypeName { get; set; }
    public string? ProductDeliveryAddress { get; set; }
    public string? IssuerUserName { get; set; }
    public decimal SumValueAdded { get; set; }
    public decimal SumDiscount { get; set; }
    public decimal SumPrice { get; set; }
    public decimal SumNetPrice { get; set; }
    public int CurrencyTypeDecimalCount { get; set; }
    public long? BaseSerial { get; set; }
    public long? BaseDocumentTypeCode { get; set; }
    public long? AccDocumentNumber { get; set; }
    public long? TrsDocumentSerial { get; set; }
    public bool IsSaleDocument { get; set; }
    public bool IsInventoryEffectable { get; set; }
    public int StateInOut { get; set; }
}


public class FactorHeaderLiteDto
{
    public string? Time { get; set; }
    public DateTime Date { get; set; }
    public int DocumentTypeParentCode { get; set; }
    public long Serial { get; set; }
    /// <summary>
    /// Declared as short here while FactorHeaderDto uses long, so copying from the full header
    /// needs an explicit narrowing cast.
    /// </summary>
    public short FiscalYear { get; set; }
}
