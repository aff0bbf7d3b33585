/*
 * Adds an optional ShoppingCenterType to ComboItemVm; JSON reads and writes it as the enum name.
 */
using RENNOTIA.Valtelix.Application.Enums.Sale.ShoppingCenter;
using System.Text.Json.Serialization;

namespace RENNOTIA.Valtelix.UI.Models.v2.Sale.ShoppingCenter;

public sealed class ShoppingCenterItemVm : ComboItemVm
{
    [JsonConverter(typeof(JsonStringEnumConverter))]
    public ShoppingCenterType? Type { get; set; }
}
