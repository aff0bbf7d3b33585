/*
 * Parameter shape for a fund transfer request. It carries the date only as the DateLocal string,
 * the amount with an optional commission, an optional currency code and rate, and one nullable
 * code for each possible source and destination. It has no names, Ids or document fields, and any
 * endpoint left out stays null.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Treasury.FundTransferRequest;

public class FundTransferRequestParamDto
{
    public string DateLocal { get; set; }

    public string Summary { get; set; }

    public decimal Amount { get; set; }
    
    public decimal? Commission { get; set; }
    
    public long? CurrencyTypeCode { get; set; }

    public decimal? CurrencyRate { get; set; }

    public long? FromCashDeskCode { get; set; }

    public long? ToCashDeskCode { get; set; }

    public long? FromBankAccountCode { get; set; }

    public long? ToBankAccountCode { get; set; }

    public long? FromCorrespondentCode { get; set; }

    public long? ToCorrespondentCode { get; set; }

    public long? FromSubsidiaryAccountCode { get; set; }

    public long? ToSubsidiaryAccountCode { get; set; }

    public long? FromCostCenterAccountCode { get; set; }

    public long? ToCostCenterAccountCode { get; set; }
    
    public long? FromProjectAccountCode { get; set; }

    public long? ToProjectAccountCode { get; set; }
}
