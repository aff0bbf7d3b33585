/*
 * Wallet leg of a payment item command, drawn from a wallet code. It has the same destination and
 * tracking fields as the cash leg.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Treasury.Payment;

public class PaymentItemWalletCommandDto
{
    public long FromWalletCode { get; set; }

    public long ToCorrespondentCode { get; set; }

    public long ToSubsidiaryAccountCode { get; set; }

    public long? ToCostCenterAccountCode { get; set; }

    public long? ToProjectAccountCode { get; set; }

    public string TrackingCode { get; set; }
}
