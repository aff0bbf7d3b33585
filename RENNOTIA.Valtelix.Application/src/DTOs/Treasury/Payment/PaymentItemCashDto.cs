/*
 * Counterpart of PaymentItemCashCommandDto that pairs each code with a name string. It lacks
 * TrackingCode, which PaymentItemDto holds at item level instead.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Treasury.Payment;

public class PaymentItemCashDto
{
    public long FromCashDeskCode { get; set; }

    public string FromCashDeskName { get; set; }

    public long ToCorrespondentCode { get; set; }

    public string ToCorrespondentName { get; set; }

    public long ToSubsidiaryAccountCode { get; set; }

    public string ToSubsidiaryAccountName { get; set; }

    public long? ToCostCenterAccountCode { get; set; }

    public string ToCostCenterAccountName { get; set; }

    public long? ToProjectAccountCode { get; set; }

    public string ToProjectAccountName { get; set; }
}
