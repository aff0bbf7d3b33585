using System.ComponentModel.DataAnnotations.Schema;

namespace RENNOTIA.Valtelix.Domain.Entities.Sale.WaitingListAggregate
{
	/// <summary>
	/// A modifier detail chosen for a waiting list line, with its price.
	/// </summary>
	[Table("Sl_WaitingListItem_ModifierDetail")]
	public class WaitingListItemModifier
	{
		public WaitingListItemModifier(short modifierDetailCode, decimal? price)
		{
			ModifierDetailCode = modifierDetailCode;
			Price = price;
		}

		public short ModifierDetailCode { get; private set; }
		public decimal? Price { get; private set; }
	}
}
