/*
 * Holds one line of a parked sale: the product, its property and unit, the quantity and price
 * parts, and the modifiers added through AddModifier.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace RENNOTIA.Valtelix.Domain.Entities.Sale.WaitingListAggregate
{
	/// <summary>
	/// One line of a waiting list (ReserveDetails); the class name is spelled as the repository
	/// uses it. Code is the identity given on insert.
	/// </summary>
	[Table("ReserveDetails")]
	public class WatingListItem
	{
		private readonly List<WaitingListItemModifier> _modifiers = new();

		public WatingListItem(long productCode, long? productPropertyCode, long unitCode, decimal? qty,
			decimal? sumPrice, decimal? discount, decimal? tax, decimal? toll)
		{
			ProductCode = productCode;
			ProductPropertyCode = productPropertyCode;
			UnitCode = unitCode;
			Qty = qty;
			SumPrice = sumPrice;
			Discount = discount;
			Tax = tax;
			Toll = toll;
		}

		/// <summary>
		/// The constructor does not take it, so it starts at 0.
		/// </summary>
		public long Code { get; set; }
		public long ProductCode { get; private set; }
		public long? ProductPropertyCode { get; private set; }
		public long UnitCode { get; private set; }
		public decimal? Qty { get; private set; }
		/// <summary>
		/// The constructor does not set this value and it stays publicly settable, so it is null
		/// until assigned.
		/// </summary>
		public string ProductSerialNumber { get; set; }
		public decimal? SumPrice { get; private set; }
		public decimal? Discount { get; private set; }
		public decimal? Tax { get; private set; }
		public decimal? Toll { get; private set; }

		public IReadOnlyCollection<WaitingListItemModifier> Modifiers => _modifiers;

		/// <summary>
		/// Creates the modifier, appends it and returns it. Repeated calls with the same
		/// modifierDetailCode add separate entries.
		/// </summary>
		public WaitingListItemModifier AddModifier(short modifierDetailCode, decimal? price)
		{
			var modifier = new WaitingListItemModifier(modifierDetailCode, price);
			_modifiers.Add(modifier);
			return modifier;
		}
	}
}
