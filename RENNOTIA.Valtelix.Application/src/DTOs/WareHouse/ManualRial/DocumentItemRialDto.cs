/*
 * Lists one document line with its product, unit, quantity, document number and date, and its
 * prime cost and price.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.WareHouse.ManualRial;

public class DocumentItemRialDto
{
    public long ProductCode { get; set; }
    public string ProductName { get; set; }
    public string ProductId { get; set; }
    public string ProductSerialNumber { get; set; }
    public long PropertyCode { get; set; }
    public long UnitCode { get; set; }
    public string UnitName { get; set; }
    public decimal Qty { get; set; }
    public long DocumentNumber { get; set; }
    public DateTime DocumentDate { get; set; }
    public string DocumentDateLocal { get; set; }
    public decimal PrimeCost { get; set; }
    /// <summary>
    /// Code identifies the line; UpdateManualRialParamDto sends this Code with a new PrimeCost.
    /// </summary>
    public long Code { get; set; }
    public decimal Price { get; set; }
}
