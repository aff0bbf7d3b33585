/*
 * Cash leg of a payment item command, drawn from a cash desk code. Unlike the bank leg, it has no
 * commission field.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Treasury.Payment;

public class PaymentItemCashCommandDto
{
    public long FromCashDeskCode { get; set; }

    public long ToCorrespondentCode { get; set; }

    public long ToSubsidiaryAccountCode { get; set; }

    public long? ToCostCenterAccountCode { get; set; }

    public long? ToProjectAccountCode { get; set; }

    public string TrackingCode { get; set; }
}
