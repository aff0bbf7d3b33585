/*
 * Pairs a line Code with the PrimeCost to write for it.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.WareHouse.ManualRial;

public class UpdateManualRialParamDto
{
    public long Code { get; set; }
    public decimal PrimeCost { get; set; }
}
