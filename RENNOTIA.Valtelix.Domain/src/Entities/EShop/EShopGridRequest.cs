namespace RENNOTIA.Valtelix.Domain.Entities.EShop
{
	/// <summary>
	/// Paging and sorting asked of a shop grid. Sort is a column name optionally followed by
	/// "desc"; PageNo starts at 1.
	/// </summary>
	public class EShopGridRequest
	{
		public string Sort { get; set; }
		public int PageNo { get; set; } = 1;
		public int PageSize { get; set; } = 10;
	}
}
