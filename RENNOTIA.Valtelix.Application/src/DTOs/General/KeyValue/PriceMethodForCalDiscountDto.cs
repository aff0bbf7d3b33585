/*
 * Chooses the price method for discount calculation; the value is MenuPrice unless a caller sets
 * another.
 */
using RENNOTIA.Shared.Common.Enums;
using RENNOTIA.Shared.Common.Models;

namespace RENNOTIA.Valtelix.Application.DTOs.General.KeyValue;

public class PriceMethodForCalDiscountDto
{
    public SelectionPriceMethodForDiscount SelectionPriceMethodology { get; set; } = SelectionPriceMethodForDiscount.MenuPrice;
}
