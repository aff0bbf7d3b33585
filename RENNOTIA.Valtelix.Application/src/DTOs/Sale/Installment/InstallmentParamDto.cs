/*
 * Input for an installment: an amount, a local date as text, and an optional article code.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Sale.Installment;

public class InstallmentParamDto
{
    public decimal Amount { get; set; }
    public string DateLocal { get; set; }
    public long? AccArticleCode { get; set; } = null;
}
