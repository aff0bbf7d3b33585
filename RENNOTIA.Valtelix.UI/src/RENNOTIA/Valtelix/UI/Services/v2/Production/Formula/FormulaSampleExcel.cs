/*
 * Row shape with index, store, product, unit and cost columns. Only Index and Qty are numeric;
 * price, percent and amount are strings.
 */
namespace RENNOTIA.Valtelix.UI.Services.v2.Production.Formula;

public class FormulaSampleExcel
{
	public long Index { get; set; }
	public string StoreName { get; set; }
	public string ProductId { get; set; }
	public string ProductName { get; set; }
	public string UnitName { get; set; }
	public decimal Qty { get; set; }
	public string Summary { get; set; }
	public string Price { get; set; }
	public string AbsorptionPercent { get; set; }
	public string CostTypeName { get; set; }
	public string Amount { get; set; }
}
