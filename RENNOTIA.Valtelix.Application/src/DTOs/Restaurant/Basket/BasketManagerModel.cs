/*
 * Holds the state of a basket screen: the chosen menu and category codes, an optional default
 * customer, an optional count of unconfirmed entries, the date and day of the week as text, and
 * the current Order data.
 */
using RENNOTIA.Valtelix.Application.Models;

namespace RENNOTIA.Valtelix.Application.DTOs.Restaurant.Basket
{
    public class BasketManagerModel
    {
        public short MenuCode { get; set; }
        public short CategoryCode { get; set; }
        public long? DefaultCustomerCode { get; set; }
        public int? NotConfirmedCount { get; set; }
        public string Date { get; set; }
        public string DayOfWeek { get; set; }
        /// <summary>
        /// Order comes from the Models namespace imported above and is held by reference.
        /// </summary>
        public Order OrderData { get; set; }
    }
}
