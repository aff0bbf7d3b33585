using static RENNOTIA.Valtelix.UI.Utils.EnumManager;

namespace RENNOTIA.Valtelix.UI.Models;

/// <summary>
/// What the shopping-center grid sends: the grid's filter and, when set, the kind of center to list
/// (null lists every kind).
/// </summary>
public class ShoppingCenterFilterParamModel : FilterComboParamModel
{
    public ShoppingCenterState? State { get; set; }
}

/// <summary>
/// One row of the shopping-center list (Sale/ShoppingCenterList grid); __RC is the count of every
/// row of the list, for the grid's pager.
/// </summary>
public class ShoppingCenterModel
{
    public long Code { get; set; }
    public string Name { get; set; }
    public ShoppingCenterState State { get; set; }
    public string StateName { get; set; }
    public string Summery { get; set; }
    public long TafsilCode { get; set; }
    public string TafsilName { get; set; }
    public long TafsilGroupCode { get; set; }
    public string TafsilGroupName { get; set; }
    public long __RC { get; set; }
}
