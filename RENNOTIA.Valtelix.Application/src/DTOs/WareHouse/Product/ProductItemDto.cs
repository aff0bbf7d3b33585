/*
 * Extends CodeNameModel with a product's Id, unit, unit decimal count and group; PropertyCode is
 * nullable, unlike the other codes.
 */
using RENNOTIA.Valtelix.Application.Models;

namespace RENNOTIA.Valtelix.Application.DTOs.WareHouse.Product;

public class ProductItemDto: CodeNameModel
{
    public string Id { get; set; }
    public long? PropertyCode { get; set; }
    public long UnitCode { get; set; }
    public string UnitName { get; set; }
    public int UnitDecimalCount { get; set; }
    public long GroupCode { get; set; }
    public string GroupName { get; set; }
}
