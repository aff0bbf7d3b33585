namespace RENNOTIA.Valtelix.Domain.Entities.EShop.Category
{
	/// <summary>
	/// A new shop category (Sh_PartGroup); a ParentCode of -1 or none makes it a top category.
	/// </summary>
	public class CreateCategoryRequest
	{
		public string Name { get; set; }
		public long? ParentCode { get; set; }
		public string Picture { get; set; }
	}
}
