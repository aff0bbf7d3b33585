using System.ComponentModel.DataAnnotations.Schema;

namespace RENNOTIA.Valtelix.Domain.Entities.Sale.SaleModelAggregate
{
	/// <summary>
	/// A card reader a sale model may take payments on.
	/// </summary>
	[Table("Sl_SaleModel_Pos")]
	public class SaleModel_Pos
	{
		public SaleModel_Pos(long posCode)
		{
			PosCode = posCode;
		}

		public long PosCode { get; private set; }
	}
}
