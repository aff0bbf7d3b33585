/*
 * Carries one flag, IsVariableRateUnitExists, for a first-inventory product view; it is false
 * unless set.
 */
namespace RENNOTIA.Valtelix.UI.Models
{
    public class ProductFirstInventoryViewModel
    {
        public bool IsVariableRateUnitExists { get; set; }
    }
}
