/*
 * Computes one invoice line from unit price, modifier amount, quantity, a percent or fixed
 * discount, tax and toll percents, and whether tax is in the price.
 */
using RENNOTIA.Valtelix.Application.DTOs.Calculator;

namespace RENNOTIA.Valtelix.Application.Contracts.ICalculators;

public interface IInvoiceLineCalculationService
{
    InvoiceLineResult CalculateLine(
        decimal unitPrice,
        decimal modifierAmount,
        decimal quantity,
        decimal discountValue,
        bool discountIsPercent,
        decimal taxPercent,
        decimal tollPercent,
        bool taxIncludedInPrice);
}
