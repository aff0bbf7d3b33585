/*
 * Holds one discount list with its code, name, two flags, string start and end dates, int price
 * list codes and per-product entries. Each DiscountListProductModel starts with DiscountType 1,
 * and its PercentAmount and CodePart stay null until a caller sets them.
 */
using RENNOTIA.Valtelix.Application.Models.Sales;

namespace RENNOTIA.Valtelix.UI.Models
{
    public class DiscountListModel
    {
        public long Code { get; set; }
        public string Name { get; set; }
        public bool IsRequire { get; set; }
        public bool IsActive { get; set; }
        public string FromDateLocal { get; set; }
        public string ToDateLocal { get; set; }
        public List<int> PriceList { get; set; }
        public List<DiscountListProductModel> DiscountListProduct { get; set; }
    }

    public class DiscountListProductModel
    {
        public long ProductCode { get; set; }
        public int DiscountType { get; set; } = 1;
        public decimal? PercentAmount { get; set; }
        public long? CodePart { get; set; }
    }
}
