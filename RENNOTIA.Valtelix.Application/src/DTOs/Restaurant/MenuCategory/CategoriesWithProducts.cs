/*
 * A flat row that pairs a category's code and name with one product's code and name.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Restaurant.MenuCategory;

 public class CategoriesWithProducts
        {
        public long CategoryCode { get; set; }
        public string CategoryName { get; set; }
        public long ProductCode { get; set; }
        public string ProductName { get; set; }
        }
