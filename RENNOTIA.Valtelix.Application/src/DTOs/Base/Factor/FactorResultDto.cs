/*
 * Returns the identity of a saved document and its gross and net totals.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Base.Factor;

public class FactorResultDto
{
    public long Serial { get; set; }
    public long Number { get; set; }
    public short FiscalYear { get; set; }
    public decimal SumPrice { get; set; }
    public decimal SumNetPrice { get; set; }
}
