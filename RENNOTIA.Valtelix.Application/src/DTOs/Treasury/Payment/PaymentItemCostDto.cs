/*
 * Counterpart of PaymentItemCostCommandDto that follows each code with a name string, CostTypeName
 * included. It keeps Commission but has no TrackingCode. Only CostTypeCode and
 * FromSubsidiaryAccountCode are non-nullable. Every name is an independent string that the class
 * does not keep in step with its code.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Treasury.Payment;

public class PaymentItemCostDto
{
    public long CostTypeCode { get; set; }

    public string CostTypeName { get; set; }

    public long? ToDetailAccountCode { get; set; }

    public string ToDetailAccountName { get; set; }

    public long? ToCostCenterAccountCode { get; set; }

    public string ToCostCenterAccountName { get; set; }

    public long? ToProjectAccountCode { get; set; }

    public string ToProjectAccountName { get; set; }

    public long FromSubsidiaryAccountCode { get; set; }

    public string FromSubsidiaryAccountName { get; set; }

    public long? FromDetailAccountCode { get; set; }

    public string FromDetailAccountName { get; set; }

    public long? FromCostCenterAccountCode { get; set; }

    public string FromCostCenterAccountName { get; set; }

    public long? FromProjectAccountCode { get; set; }

    public string FromProjectAccountName { get; set; }

    public decimal? Commission { get; set; }
}
