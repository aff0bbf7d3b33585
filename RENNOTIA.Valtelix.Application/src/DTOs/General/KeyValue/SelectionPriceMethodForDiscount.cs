/*
 * MenuPrice is 1 and UIPrice is 2; the default 0 is unnamed.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.General.KeyValue;

public enum SelectionPriceMethodForDiscount
{
    MenuPrice = 1,
    UIPrice = 2
}
