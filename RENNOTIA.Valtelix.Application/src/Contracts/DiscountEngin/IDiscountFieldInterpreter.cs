/*
 * Maps a discount field name to the text shown for it.
 */
namespace RENNOTIA.Valtelix.Application.Contracts.DiscountEngin;

public interface IDiscountFieldInterpreter
{
    string GetDisplayName(string fieldName);
}
