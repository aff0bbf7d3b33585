using System.ComponentModel.DataAnnotations.Schema;

namespace RENNOTIA.Valtelix.Domain.Entities.Sale
{
	/// <summary>
	/// The seven prices of one product, property and unit (Sl_PriceList), Price0 to Price6 in the
	/// order of the price list types.
	/// </summary>
	[Table("Sl_PriceList")]
	public class PriceList
	{
		public PriceList(long productCode, long? propertyCode, long unitCode, decimal price0, decimal price1,
			decimal price2, decimal price3, decimal price4, decimal price5, decimal price6)
		{
			ProductCode = productCode;
			PropertyCode = propertyCode;
			UnitCode = unitCode;
			Price0 = price0;
			Price1 = price1;
			Price2 = price2;
			Price3 = price3;
			Price4 = price4;
			Price5 = price5;
			Price6 = price6;
		}

		public long ProductCode { get; private set; }
		public long? PropertyCode { get; private set; }
		public long UnitCode { get; private set; }
		public decimal Price0 { get; private set; }
		public decimal Price1 { get; private set; }
		public decimal Price2 { get; private set; }
		public decimal Price3 { get; private set; }
		public decimal Price4 { get; private set; }
		public decimal Price5 { get; private set; }
		public decimal Price6 { get; private set; }
	}
}
