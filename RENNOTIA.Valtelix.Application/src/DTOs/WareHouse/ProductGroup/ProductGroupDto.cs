/*
 * Returns a product group with its nullable ParentCode, child and product counts, and FullName and
 * FullId beside its own Name and Id.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.WareHouse.ProductGroup;

public class ProductGroupDto
{
    public long Code { get; set; }
    public string Name { get; set; }
    public long? ParentCode { get; set; }
    public string Id { get; set; }
    public int ChildCount { get; set; }
    public long ProductCount { get; set; }

    public string FullName { get; set; }
    public string FullId { get; set; }
}
