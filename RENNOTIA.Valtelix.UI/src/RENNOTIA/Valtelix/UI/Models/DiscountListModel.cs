/*
 * Carries a discount list: a header with code, name, price-list codes, required and active flags
 * and a from/to range held as strings, plus per-product rows with an optional percent and part
 * code. The view model adds nullable DateTime bounds and a price-list string.
 */
namespace RENNOTIA.Valtelix.UI.Models
{
    public class DiscountListModel
    {
        public long Code { get; set; }

        public string Name { get; set; }

        public List<int> PriceList { get; set; }

        public bool IsRequire { get; set; }

        public bool IsActive { get; set; }

        public string FromDateLocal { get; set; }

        public string ToDateLocal { get; set; }

        public List<DiscountListProductModel> DiscountListProduct { get; set; }
    }

    public class DiscountListProductModel
    {
        public long ProductCode { get; set; }

        public decimal? PercentAmount { get; set; }

        public long? CodePart { get; set; }

        /// <summary>
        /// Starts at 1, so a row deserialized without this field keeps 1 instead of 0.
        /// </summary>
        public int DiscountType { get; set; } = 1;
    }

    public class DiscountListViewModel : DiscountListModel
    {
        public string PriceListString { get; set; }

        public DateTime? FromDate { get; set; }

        public DateTime? ToDate { get; set; }

        public long  __RC { get; set; }

        public int __RowNo_ { get; set; }
    }
}
