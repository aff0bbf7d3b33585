/*
 * Pairs an integer code with a decimal quantity.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Common.Lock;

public class TechnicalCodeDto
{
    public int Code { get; set; }
    public decimal Qty { get; set; }
}
