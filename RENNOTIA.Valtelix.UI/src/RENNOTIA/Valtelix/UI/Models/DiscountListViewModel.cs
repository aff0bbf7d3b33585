/*
 * Extends DiscountListModel with PriceListString, nullable DateTime FromDate and ToDate, and the
 * __RC and __RowNo_ values.
 */
namespace RENNOTIA.Valtelix.UI.Models
{
    public class DiscountListViewModel : DiscountListModel
    {
        public string PriceListString { get; set; }
        public DateTime? FromDate { get; set; }
        public DateTime? ToDate { get; set; }
        public long __RC { get; set; }
        public int __RowNo_ { get; set; }
    }
}
