/*
 * Holds a parked sale: who issued it, for which sale system and correspondent, and its item lines.
 * Items are added only through AddItem, which builds each line and returns it so modifiers can be
 * attached.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace RENNOTIA.Valtelix.Domain.Entities.Sale.WaitingListAggregate
{
	/// <summary>
	/// A parked sale (ReserveHeader) with its item lines. Code is the identity given on insert.
	/// </summary>
	[Table("ReserveHeader")]
	public partial class WaitingList
	{
		private readonly List<WatingListItem> _items = new();

		/// <summary>
		/// Code is not a parameter, so a new waiting list has Code 0 until it is set.
		/// correspondentCode and date may be null.
		/// </summary>
		public WaitingList(int saleSystemCode, int issuerUserCode, long? correspondentCode,
			string correspondentTitle, string summary, DateTime? date)
		{
			SaleSystemCode = saleSystemCode;
			IssuerUserCode = issuerUserCode;
			CorrespondentCode = correspondentCode;
			CorrespondentTitle = correspondentTitle;
			Summary = summary;
			Date = date;
		}

		public long Code { get; set; }
		public int SaleSystemCode { get; private set; }
		public int IssuerUserCode { get; private set; }
		public long? CorrespondentCode { get; private set; }
		public string CorrespondentTitle { get; private set; }
		public string Summary { get; private set; }
		public DateTime? Date { get; private set; }

		public IReadOnlyCollection<WatingListItem> Items => _items;

		/// <summary>
		/// Appends without merging, so adding the same product twice gives two lines.
		/// </summary>
		public WatingListItem AddItem(long productCode, long? productPropertyCode, long unitCode, decimal? qty,
			decimal? sumPrice, decimal? discount, decimal? tax, decimal? toll)
		{
			var item = new WatingListItem(productCode, productPropertyCode, unitCode, qty, sumPrice, discount, tax, toll);
			_items.Add(item);
			return item;
		}
	}
}
