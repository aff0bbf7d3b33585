namespace RENNOTIA.Valtelix.Domain.Entities.EShop.Category
{
	/// <summary>
	/// The new name and picture of a shop category; its parent does not change.
	/// </summary>
	public class UpdateCategoryRequest
	{
		public long Code { get; set; }
		public string Name { get; set; }
		public string Picture { get; set; }
	}
}
