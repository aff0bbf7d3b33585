/*
 * Modifier operations: flag default modifiers in a list from a CSV string, and apply modifiers to
 * a Basket, returning nothing.
 */
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.Modifier;
using RENNOTIA.Valtelix.Application.Models;

namespace RENNOTIA.Valtelix.Application.Contracts.IApplicationService;

public interface IModifierService
{
    public IEnumerable<ModifierDto> MarkDefaultModifiers(IEnumerable<ModifierDto> modifiers, string modifierCsv);
    public void ApplyModifier(RENNOTIA.Valtelix.Application.Models.Basket basketData);
}
