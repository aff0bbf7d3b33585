/*
 * Repeats every field of CreateFundTransferRequestVm and adds the Code of the request being
 * changed. It copies those fields instead of inheriting them, because CreateFundTransferRequestVm
 * is sealed and cannot be a base class.
 */
namespace RENNOTIA.Valtelix.UI.Models.v2.Treasury.FundTransferRequest;

public sealed class UpdateFundTransferRequestVm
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
    /// <summary>
    /// A plain long, so a missing code reads as 0 rather than null.
    /// </summary>
    public long Code { get; set; }
}
