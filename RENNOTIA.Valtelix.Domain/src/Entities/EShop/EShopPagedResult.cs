namespace RENNOTIA.Valtelix.Domain.Entities.EShop
{
	/// <summary>
	/// One page of a shop grid with the number of rows on all pages.
	/// </summary>
	public class EShopPagedResult<T>
	{
		public List<T> Items { get; set; } = new();
		public int TotalCount { get; set; }
		public int PageNo { get; set; }
		public int PageSize { get; set; }
	}
}
