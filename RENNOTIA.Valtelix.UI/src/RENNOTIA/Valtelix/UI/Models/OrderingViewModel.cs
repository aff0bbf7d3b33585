/*
 * Wraps one OrderingType enum value; if it is never assigned, it holds that enum's zero value.
 */
using RENNOTIA.Valtelix.Application.Enums.Restaurant;

namespace RENNOTIA.Valtelix.UI.Models
{
    public class OrderingViewModel
    {
        public OrderingType Type { get; set; }
    }
}
