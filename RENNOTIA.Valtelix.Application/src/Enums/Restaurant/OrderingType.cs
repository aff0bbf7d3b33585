/*
 * Lists the three ways a restaurant order is served, each with a Persian display label.
 */
using System.ComponentModel;

namespace RENNOTIA.Valtelix.Application.Enums.Restaurant
{
    public enum OrderingType
    {
        [Description("سالن")]
        Hall = 1,

        [Description("بیرون بر")]
        TakeAway = 2,

        [Description("ارسال")]
        Delivery = 3
    }
}
