/*
 * Gives a product group's Code, Name and Id only.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.WareHouse.ProductGroup;

public class ProductGroupItemDto
{
    public long Code { get; set; }
    public string Name { get; set; }
    public string Id { get; set; }
}
