/*
 * Adds a sequence of MenuItemDto entries to the currency and admin fields it inherits from
 * MelroriaOrderingModel.
 */
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Menu;

namespace RENNOTIA.Valtelix.UI.Models;

public class MelroriaOrderingSaveModel : MelroriaOrderingModel
{
    public IEnumerable<MenuItemDto> MenuItems { get; set; }
}
