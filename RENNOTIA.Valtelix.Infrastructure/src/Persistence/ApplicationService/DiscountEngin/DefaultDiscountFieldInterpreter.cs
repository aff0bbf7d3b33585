/*
 * Turns discount-condition field names into Persian display labels for four known fields. An empty
 * name gets a fixed placeholder label, and any other unknown name is returned unchanged.
 */
using RENNOTIA.Valtelix.Application.Contracts.DiscountEngin;
using System.Collections.Generic;
using Utils;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.ApplicationService.DiscountEngin;

public class DefaultDiscountFieldInterpreter : IDiscountFieldInterpreter
{
    readonly Dictionary<string, string> _fieldTranslations = new()
    {
        { "PurchaseDate", "تاریخ خرید" },
        { "TotalAmount", "مجموع خرید" },
        { "PurchaseCount", "تعداد خرید" },
        { "ClubGroupId", "گروه باشگاه مشتریان" }
    };

    public string GetDisplayName(string fieldName)
    {
        if (fieldName.IsEmpty()) return "فیلد نامشخص";
        // The dictionary uses the default case-sensitive comparer, so "totalamount" is not found
        // and is returned as given.
        return _fieldTranslations.TryGetValue(fieldName, out var translated)
            ? translated
            : fieldName; // پیش‌فرض همان نام انگلیسی باشد
    }
}
