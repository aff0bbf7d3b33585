/*
 * Product and category shapes for sync. A category can carry its products in ProductDtos, while
 * the update variant and the full-body wrapper carry categories alone, with the token. Each item
 * type has an optional RowVersion byte array.
 */
using System.Collections.Generic;

namespace RENNOTIA.Valtelix.Application.DTOs.ZennenexClub.Sync.ProductAndCategory
{
    public class ProductCategoriesFullBodyDto
    {
        public List<ProductCategorySyncUpdateCategoryDto> ProductCategories { get; set; }
        public string ZennenexToken { get; set; }
    }
    public class ProductCategorySyncDto
    {
        public int Id { get; set; }
        public string? Name { get; set; }
        public byte[]? RowVersion { get; set; }
        /// <summary>
        /// Starts as an empty list, unlike the other list properties in this file.
        /// </summary>
        public List<ProductSyncDto> ProductDtos { get; set; } = new();
    }

    public class ProductCategorySyncUpdateCategoryDto
    {
        public int Id { get; set; }
        public string? Name { get; set; }
        public byte[]? RowVersion { get; set; }
    }

    public class ProductSyncDto
    {
        public int Id { get; set; }
        public string? Name { get; set; }
        public byte[]? RowVersion { get; set; }
    }
}
