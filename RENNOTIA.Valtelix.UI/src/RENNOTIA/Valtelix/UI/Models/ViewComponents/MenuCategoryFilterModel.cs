/*
 * Gathers the menu and category codes with optional product, factor, customer, reserve and table
 * codes, date, weekday and name filters, and the current Order. The nullable codes let callers
 * leave any filter unset. MenuCode and CategoryCode are plain shorts, so they read 0 when omitted.
 */
using RENNOTIA.Valtelix.Application.Models;

namespace RENNOTIA.Valtelix.UI.Models.ViewComponents
{
    public class MenuCategoryFilterModel
    {
        public short MenuCode { get; set; }
        public long? ProductCode { get; set; }
        public long? FactorCode { get; set; }
        public long? CustomerCode { get; set; }
        public long? ReserveCode { get; set; }
        public short CategoryCode { get; set; }
        public short? TableCode { get; set; }
        public string Date { get; set; } = null;
        public string DayOfWeek { get; set; } = null;
        public string ProductName { get; set; } = null;
        public bool? Editable { get; set; }
        public long? DefaultCustomerCode { get; set; }
        public int? NotConfirmedCount { get; set; }

        public Order OrderData { get; set; }
    }
}
