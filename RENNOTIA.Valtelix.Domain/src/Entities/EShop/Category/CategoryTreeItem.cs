namespace RENNOTIA.Valtelix.Domain.Entities.EShop.Category
{
	/// <summary>
	/// A shop category in the category tree. ParentId "-1" marks a top category; Depth starts at
	/// 1 for top categories.
	/// </summary>
	public class CategoryTreeItem
	{
		public string Id { get; set; }
		public string Text { get; set; }
		public string ParentId { get; set; }
		public string ParentName { get; set; }
		public int Depth { get; set; }
		public List<CategoryTreeItem> Children { get; set; }
	}
}
