/*
 * Three decimal installment figures; no code here keeps them consistent with one another.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Sale.Installment;

public class InstallmentActionDto
{
    public decimal Amount { get; set; }
    public decimal SettledAmount { get; set; }
    public decimal RemainedAmount { get; set; }
}
