/*
 * Applies a pending modifier change to a basket's product lines and flags which modifier options
 * are defaults. ApplyModifier finds the single product carrying a NewModifier with a nonzero
 * RowNo. The line whose Id equals that RowNo is the target. It then moves quantity into another
 * line with the same ProductKey, relabels the target in place, or splits off a new line.
 * MarkDefaultModifiers turns a comma-separated code list into a JSON array and sets IsDefault on
 * every modifier detail. Both methods change the objects passed in.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using RENNOTIA.Valtelix.Application.Contracts.IApplicationService;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.Modifier;
using RENNOTIA.Valtelix.Application.Models;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.ApplicationService;

public class ModifierService : IModifierService

{

    public void ApplyModifier(Basket basketData)
    {
        //find selected modifier base on rowNo
        var modifier = basketData.Products.SingleOrDefault(x => x.NewModifier.RowNo != 0)?.NewModifier;
        // SingleOrDefault throws if more than one product carries a nonzero RowNo. With none, the
        // basket is left unchanged.
        if (modifier is null) return;

        //find OldProduct, NewProduct and Modifier should be compatible 
        var oldProduct = basketData.Products.FirstOrDefault(b => b.Id == modifier?.RowNo);
        if (oldProduct is null) return;

        //find correspond product to selected modifier for update 
        var newProduct =
            basketData.Products.FirstOrDefault(b => b.ProductKey == modifier.ProductKey && b.Id != modifier.RowNo);

        //if mode on current basket `Qty` is equal to selected modifier`Qty` then update just name of modifier
        //else if mode on current basket `Qty` is greater then selected modifier`Qty` then update split basket in to parts and
        if (newProduct is not null)
        {
            // Quantity moves from the target line to the matching line. Example: target 3,
            // modifier 2 gives target 1 and matching line +2. The matching line's modifier codes
            // are replaced, not merged.
            oldProduct.Qty -= modifier.Qty;
            newProduct!.Qty += modifier.Qty;
            newProduct.ModifierCode =
                JsonSerializer.Deserialize<List<short>>("[" + modifier.NewModifierCode + "]");
            newProduct.Description = modifier.Description;
            // The target line is dropped once its quantity reaches zero or below.
            if (oldProduct.Qty <= 0) basketData.Products.Remove(oldProduct);
        }
        else
        {
            // This finds the same line as oldProduct, so the relabel and split below work on the
            // target line itself.
            newProduct = basketData.Products.FirstOrDefault(b => b.Id == modifier!.RowNo);

            // When the modifier covers the whole quantity, the line is relabelled in place without
            // splitting.
            if (modifier?.Qty == oldProduct.Qty)
            {
                oldProduct.ModifierCode =
                    JsonSerializer.Deserialize<List<short>>("[" + modifier.NewModifierCode + "]");
                oldProduct.Description = modifier.Description;
            }
            else if (modifier?.Qty < oldProduct.Qty && modifier?.ProductKey != oldProduct.ProductKey)
            {
                // The new Id starts one past the target's Id and increases until it is unused.
                // Example: Ids {1,2,3} and target 1 give 4.
                var maxId = newProduct.Id + 1;

                try
                {
                    var existingIds = new HashSet<int>(basketData.Products.Select(p => p.Id));
                    while (existingIds.Contains(maxId))
                    {
                        maxId++;
                    }
                }
                catch
                {
                    // ignored
                }

                oldProduct.Qty -= modifier.Qty!;

                // The split line takes the modifier's ProductCode and Qty. If neither branch
                // matched, for example a modifier Qty above the line's, nothing changes.
                var newProd = new BasketProduct()
                {
                    Id = maxId, ProductCode = modifier.ProductCode,
                    Qty = modifier.Qty, Description = modifier.Description,
                    ModifierCode =
                        JsonSerializer.Deserialize<List<short>>("[" + modifier.NewModifierCode + "]")
                };

                basketData.Products.Add(newProd);
            }
        }
    }

    public IEnumerable<ModifierDto> MarkDefaultModifiers(
        IEnumerable<ModifierDto> modifiers,
        string modifierCsv)
    {
        // A null sequence is returned as-is without any parsing.
        if (modifiers is null) return modifiers;

        List<short> defaults = [];
        if (!string.IsNullOrWhiteSpace(modifierCsv))
        {
            try
            {
                // The CSV is parsed the same way as in ApplyModifier. A JSON null result falls
                // back to an empty list.
                defaults = JsonSerializer
                               .Deserialize<List<short>>("[" + modifierCsv + "]") ??
                           new List<short>();
            }
            catch (JsonException)
            {
                /* ignore malformed CSV */
            }
        }

        foreach (var mod in modifiers)
        {
            foreach (var detail in mod.Details)
            {
                // Every detail is overwritten. An empty or malformed CSV therefore clears all
                // defaults instead of leaving the earlier flags.
                detail.IsDefault = defaults.Contains(detail.Code);
            }
        }

        return modifiers;
    }
}
