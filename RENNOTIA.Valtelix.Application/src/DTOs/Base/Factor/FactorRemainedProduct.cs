/*
 * Pairs a document date with its time, which is kept as text.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Base.Factor;

public class FactorRemainedProduct
{
    public DateTime DocumentDate { get; set; }
    public string DocumentTime { get; set; }
}
