/*
 * Holds a currency name and an admin flag; MelroriaOrderingSaveModel extends it with menu items.
 */
namespace RENNOTIA.Valtelix.UI.Models;

public class MelroriaOrderingModel
{
    public string CurrencyName { get; set; }
    public bool IsAdmin { get; set; }
}
