/*
 * A short product record with its unit, group, tax settings, sale and return flags and tracking
 * states. TrackingStates is a single string here, not the collection that ProductDetailDto uses.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.WareHouse.Product;

public class ProductLiteDto
{
        public long Code { get; set; }
        public string Name { get; set; }
        public string TrackingStates { get; set; }
        public string Id { get; set; }
        public long UnitCode { get; set; }
        public bool IsServices { get; set; }
        public bool CanSale { get; set; }
        public bool CanReturn { get; set; }
        public long GroupCode { get; set; }
        public long TaxTypeCode { get; set; }
        public bool TaxInPrice { get; set; }
        public byte Nature   { get; set; }
}
