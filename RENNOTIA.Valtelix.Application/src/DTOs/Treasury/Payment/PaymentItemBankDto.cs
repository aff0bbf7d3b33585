/*
 * Counterpart of PaymentItemBankCommandDto that follows each code with a name string and keeps the
 * nullable Commission. It has no TrackingCode, which the command form carries at this level and
 * PaymentItemDto carries per item.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Treasury.Payment;

public class PaymentItemBankDto
{
    public long FromBankAccountCode { get; set; }

    public string FromBankAccountName { get; set; }

    public long ToCorrespondentCode { get; set; }

    public string ToCorrespondentName { get; set; }

    public long ToSubsidiaryAccountCode { get; set; }

    public string ToSubsidiaryAccountName { get; set; }

    public long? ToCostCenterAccountCode { get; set; }

    public string ToCostCenterAccountName { get; set; }

    public long? ToProjectAccountCode { get; set; }

    public string ToProjectAccountName { get; set; }

    public decimal? Commission { get; set; }
}
