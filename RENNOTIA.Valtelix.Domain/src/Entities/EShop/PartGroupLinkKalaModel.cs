namespace RENNOTIA.Valtelix.Domain.Entities.EShop
{
	/// <summary>
	/// A product as listed for a shop category: its code, name, price, new price and stock.
	/// </summary>
	public class PartGroupLinkKalaModel
	{
		public long CodePart { get; set; }
		public string NameKala { get; set; }
		public decimal? KalaPrice { get; set; }
		public decimal? KalaNewPrice { get; set; }
		public decimal? Mojodi { get; set; }
	}
}
