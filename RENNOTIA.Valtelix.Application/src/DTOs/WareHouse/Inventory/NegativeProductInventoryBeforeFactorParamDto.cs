/*
 * Parameters that pick a point by serial, with the date and time both kept as text.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.WareHouse.Inventory;

public class NegativeProductInventoryBeforeFactorParamDto
{
    public long Serial { get; set; }
    public string DateFa { get; set; }
    public string Time { get; set; }
}
