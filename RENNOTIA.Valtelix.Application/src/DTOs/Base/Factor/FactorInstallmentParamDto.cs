namespace RENNOTIA.Valtelix.Application.DTOs.Base.Factor;

/// <summary>
/// One installment of an invoice paid in parts, as the accounting articles of the invoice take it:
/// its amount and its due date in the system calendar, like InstallmentParamDto of Sale.
/// </summary>
public class FactorInstallmentParamDto
{
    public decimal Amount { get; set; }
    public string? DateLocal { get; set; }
}
