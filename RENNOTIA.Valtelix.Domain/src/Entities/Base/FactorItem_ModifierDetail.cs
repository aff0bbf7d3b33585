using System.ComponentModel.DataAnnotations.Schema;

namespace RENNOTIA.Valtelix.Domain.Entities.Base
{
	/// <summary>
	/// A modifier detail chosen for a document line, with its price.
	/// </summary>
	[Table("Sl_FactorItem_ModifierDetail")]
	public class FactorItem_ModifierDetail
	{
		public FactorItem_ModifierDetail(short modifierDetailCode, decimal price)
		{
			ModifierDetailCode = modifierDetailCode;
			Price = price;
		}

		public short ModifierDetailCode { get; private set; }
		public decimal Price { get; private set; }
	}
}
