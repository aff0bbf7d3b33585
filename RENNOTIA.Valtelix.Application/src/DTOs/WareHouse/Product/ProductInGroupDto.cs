/*
 * Pairs a product's Id and Name with the group it belongs to.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.WareHouse.Product;

public class ProductInGroupDto
{
    public string Id { get; set; }
    public string Name { get; set; }
    public long GroupCode { get; set; }
    public string GroupName { get; set; }
}
