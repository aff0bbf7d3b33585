/*
 * Describes a fund transfer request. Each possible source and destination (cash desk, bank
 * account, correspondent, subsidiary, project or cost center account) appears as a nullable code
 * with a name string beside it, so any endpoint that is not used can stay null. Unlike
 * FundTransferRequestParamDto, it also carries names, the extra project and cost center Ids, the
 * issuer, document references, BaseAmount and non-nullable currency values.
 */
using System;

namespace RENNOTIA.Valtelix.Application.DTOs.Treasury.FundTransferRequest;

public sealed class FundTransferRequestDto
{
    public long Code { get; set; }
    
    public long? FromCashDeskCode { get; set; }

    public string FromCashDeskName { get; set; }
    
    public long? ToCashDeskCode { get; set; }

    public string ToCashDeskName { get; set; }

    public long? FromBankAccountCode { get; set; }

    public string FromBankAccountName { get; set; }

    public long? ToBankAccountCode { get; set; }

    public string ToBankAccountName { get; set; }

    public long? FromCorrespondentCode { get; set; }

    public string FromCorrespondentName { get; set; }

    public long? ToCorrespondentCode { get; set; }

    public string ToCorrespondentName { get; set; }

    public long? FromSubsidiaryAccountCode { get; set; }

    public string FromSubsidiaryAccountName { get; set; }

    public long? ToSubsidiaryAccountCode { get; set; }

    public string ToSubsidiaryAccountName { get; set; }

    public long? FromProjectAccountCode { get; set; }

    public string FromProjectAccountName { get; set; }
    
    /// <summary>
    /// This is a separate field from FromProjectAccountCode. Only the project and cost center
    /// endpoints carry such an Id besides their code.
    /// </summary>
    public long? FromProjectAccountId { get; set; }
    
    public long? ToProjectAccountCode { get; set; }

    public string ToProjectAccountName { get; set; }
    
    public long? ToProjectAccountId { get; set; }

    public long? FromCostCenterAccountCode { get; set; }

    public string FromCostCenterAccountName { get; set; }
    
    public long? FromCostCenterAccountId { get; set; }

    public long? ToCostCenterAccountCode { get; set; }

    public string ToCostCenterAccountName { get; set; }
    
    public long? ToCostCenterAccountId { get; set; }

    /// <summary>
    /// Amount and BaseAmount are stored independently. Nothing in this class derives either one
    /// from the other or from CurrencyRate.
    /// </summary>
    public decimal Amount { get; set; }

    public decimal BaseAmount { get; set; }

    public int IssuerUserCode { get; set; }

    /// <summary>
    /// The three Trs document fields are nullable, so a request with no linked document can leave
    /// all of them null.
    /// </summary>
    public long? TrsDocumentSerial { get; set; }

    public long? TrsDocumentNumber { get; set; }

    public DateTime? TrsDocumentDate { get; set; }

    public string TrsDocumentDateLocal { get; set; }

    public string Summary { get; set; }

    /// <summary>
    /// Date is non-nullable, while DateLocal is a separate string, and the class does not keep the
    /// two consistent.
    /// </summary>
    public DateTime Date { get; set; }

    public string DateLocal { get; set; }

    public decimal CurrencyRate { get; set; }

    public long CurrencyTypeCode { get; set; }

    public string CurrencyTypeName { get; set; }

    /// <summary>
    /// Unlike Amount, this is nullable, so an absent commission reads as null rather than zero.
    /// </summary>
    public decimal? Commission { get; set; }
}
