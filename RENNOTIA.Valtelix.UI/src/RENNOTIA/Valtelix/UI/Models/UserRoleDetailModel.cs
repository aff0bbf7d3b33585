/*
 * Holds a FormName, an ItemName and a numeric TypeCode.
 */
namespace RENNOTIA.Valtelix.UI.Models;

public class UserRoleDetailModel
{
    public string FormName { get; set; }
    public string ItemName { get; set; }
    public int TypeCode { get; set; }
}
