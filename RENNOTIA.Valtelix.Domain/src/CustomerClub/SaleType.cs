/*
 * Sale channels, each with a Persian Description label; 0 matches none.
 */
using System.ComponentModel;

namespace RENNOTIA.Valtelix.Domain.Enums.CustomerClub;

public enum SaleType
{
    [Description("ارسال")]
    Delivery = 1,
    [Description("سالن")]
    Hall = 2,
    [Description("بیرون بر")]
    Takeaway = 3
}
