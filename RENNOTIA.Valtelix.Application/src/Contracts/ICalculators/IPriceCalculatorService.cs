/*
 * Price arithmetic contract for invoice lines. Forward calculations build a line's fee, discount,
 * tax, toll and value added from price, modifiers, quantity and percents. The Retrieve methods
 * take stored sums (sumPrice, sumTax, sumToll) and return a price, percent or amount. CalPriceInfo
 * bundles such values into a CalculatorDto for a product code and its modifier codes. SmartRound
 * returns a rounded value together with its remainder.
 */
using RENNOTIA.Valtelix.Application.DTOs.Calculator;

namespace RENNOTIA.Valtelix.Application.Contracts.ICalculators;

public interface IPriceCalculatorService
{
    decimal CalculateValueAdded(decimal fi, decimal taxPercent, decimal tollPercent);
    decimal CalculateFi(
        decimal price,
        decimal modifierPrice,
        decimal discount,
        bool discountIsPercent,
        decimal taxPercent,
        decimal tollPercent,
        bool taxInPrice,
        decimal qty);
    decimal CalculatePrice(
        decimal price,
        decimal tollPercent,
        decimal taxPercent,
        bool taxInPrice
        );
    /// <summary>
    /// qty defaults to 1, so a call without it computes the discount for a single unit.
    /// </summary>
    decimal CalculateDiscount(
        decimal price,
        decimal modifierPrice, 
        decimal discount, 
        bool discountIsPercent, 
        bool taxInPrice, 
        decimal tollPercent, 
        decimal taxPercent, decimal qty = 1);
    decimal CalculateTax(
        decimal fi, 
        decimal taxPercent);
    /// <summary>
    /// taxPercent defaults to 0 and DirectTollCalculation to true, so a call with only fi and
    /// tollPercent uses the direct mode and no tax.
    /// </summary>
    decimal CalculateToll(
        decimal fi, 
        decimal tollPercent, 
        decimal taxPercent = 0,
        bool DirectTollCalculation = true);
    decimal RetrievePrice(
      decimal sumPrice,
      decimal modifiers,
      decimal qty);
    /// <summary>
    /// Two overloads: this one uses full line sums with modifiers and discount, while the next
    /// takes only price, quantity and the tax sum.
    /// </summary>
    decimal RetrieveTaxPercent(
        decimal sumPrice,
        decimal modifiers,
        decimal qty,
        decimal discount,
        decimal sumTax);
    decimal RetrieveTaxPercent(
        decimal price,
        decimal qty,
        decimal sumTax);
    /// <summary>
    /// Mirrors the tax overloads: full line sums here, and price, quantity and the toll sum in the
    /// next overload.
    /// </summary>
    decimal RetrieveTollPercent(
       decimal sumPrice,
        decimal modifiers,
        decimal qty,
        decimal discount,
        decimal sumToll);
    decimal RetrieveTollPercent(
        decimal price,
        decimal qty,
        decimal sumToll);
    decimal RetrieveTax(
       decimal sumPrice,
        decimal modifiers,
        decimal qty,
        decimal discount,
        decimal sumTax);
    decimal RetrieveToll(
        decimal sumPrice,
        decimal modifiers,
        decimal qty,
        decimal discount,
        decimal sumToll);

    CalculatorDto CalPriceInfo(
        decimal sumPrice,
        decimal modifiers,
        decimal qty,
        decimal discount,
        decimal sumTax,
        decimal sumToll,
        string productCode,
        List<short> modifires);

    /// <summary>
    /// Line-level variants take a line sum and its discount directly instead of unit price,
    /// modifiers and quantity.
    /// </summary>
    decimal CalculateLineValueAdded(decimal sumPrice, decimal lineDiscount, decimal taxPercent, decimal tollPercent);
    decimal CalculateLineToll(decimal sumPrice, decimal lineDiscount, decimal tollPercent);
    decimal CalculateLineTax(decimal sumPrice, decimal lineDiscount, decimal taxPercent);

    (decimal Rounded, decimal Remainder) SmartRound(decimal number, decimal roundBase);
}
