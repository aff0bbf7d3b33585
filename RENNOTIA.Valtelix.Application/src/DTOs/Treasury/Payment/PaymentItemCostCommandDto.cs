/*
 * Cost leg of a payment item command. A cost type code and a non-nullable
 * FromSubsidiaryAccountCode come with nullable detail, cost center and project codes on both the
 * from and the to side. It also has a tracking code and an optional commission.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Treasury.Payment;

public class PaymentItemCostCommandDto
{
    public long CostTypeCode { get; set; }

    public long? ToDetailAccountCode { get; set; }

    public long? ToCostCenterAccountCode { get; set; }

    public long? ToProjectAccountCode { get; set; }

    public long FromSubsidiaryAccountCode { get; set; }

    public long? FromDetailAccountCode { get; set; }

    public long? FromCostCenterAccountCode { get; set; }

    public long? FromProjectAccountCode { get; set; }

    public string TrackingCode { get; set; }

    public decimal? Commission { get; set; }
}
