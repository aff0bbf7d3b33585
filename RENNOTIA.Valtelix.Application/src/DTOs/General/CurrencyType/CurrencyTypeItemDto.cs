/*
 * Currency pick-list entry adding a decimal count and base flag to CodeNameModel.
 */
using RENNOTIA.Valtelix.Application.Models;

namespace RENNOTIA.Valtelix.Application.DTOs.General.CurrencyType;

public sealed class CurrencyTypeItemDto : CodeNameModel
{
    public int DecimalCount { get; set; }

    public bool IsBase { get; set; }
}
