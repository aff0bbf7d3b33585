/*
 * Bank leg of a payment item command. The source bank account, destination correspondent and
 * subsidiary account are non-nullable longs that read as zero when unset. Cost center, project and
 * commission are nullable.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Treasury.Payment;

public class PaymentItemBankCommandDto
{
    public long FromBankAccountCode { get; set; }

    public long ToCorrespondentCode { get; set; }

    public long ToSubsidiaryAccountCode { get; set; }

    public long? ToCostCenterAccountCode { get; set; }

    public long? ToProjectAccountCode { get; set; }

    public string TrackingCode { get; set; }

    public decimal? Commission { get; set; }
}
