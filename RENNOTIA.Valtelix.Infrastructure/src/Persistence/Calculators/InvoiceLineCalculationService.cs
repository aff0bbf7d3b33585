using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.ICalculators;
using RENNOTIA.Valtelix.Application.DTOs.Calculator;
using RENNOTIA.Valtelix.Application.Features.Sale.SaleModel.Queries;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.Calculators;

/// <summary>
/// Calculates per-line invoice amounts: base, discount, net, tax, toll.
/// </summary>
public class InvoiceLineCalculationService : IInvoiceLineCalculationService
{
    private readonly IMediator _mediator;

    public InvoiceLineCalculationService(IMediator mediator)
    {
        _mediator = mediator;
    }

    /// <summary>
    /// Works out one invoice line. Every step rounds down to a whole unit, so cents are dropped,
    /// never rounded up.
    /// </summary>
    public InvoiceLineResult CalculateLine(
        decimal unitPrice,
        decimal modifierAmount,
        decimal quantity,
        decimal discountValue,
        bool discountIsPercent,
        decimal taxPercent,
        decimal tollPercent,
        bool taxIncludedInPrice)
    {
        // Zero or negative quantity is rejected before any amount is worked out.
        if (quantity <= 0)
            throw new ArgumentException("Quantity must be greater than zero.");

        // ── Step A: Extract pre-tax price when tax is already embedded ────────
        // e.g. price 450,000 with 10% tax  → pre-tax = floor(450000 / 1.10) = 409,090
        decimal basePrice = unitPrice;
        if (taxIncludedInPrice)
        {
            // Tax and toll are stripped together: 119,000 at 10% + 9% gives floor(119000 / 1.19) =
            // 100,000.
            decimal combinedRate = taxPercent + tollPercent;   // e.g. 10 + 9 = 19
            if (combinedRate > 0)
                basePrice = Math.Floor(unitPrice / (1m + combinedRate / 100m));
        }

        // ── Step B: Base amount = (price + modifier) × qty ───────────────────
        decimal base_ = (basePrice + modifierAmount) * quantity;
        // The modifier is added after tax is stripped, so a modifier amount counts as pre-tax even
        // when the price includes tax.
        base_ = Math.Floor(base_);

        // ── Step C: Discount ──────────────────────────────────────────────────
        decimal discountAmount = discountIsPercent
            ? Math.Floor(base_ * discountValue / 100m)
            : discountValue;

        // Safety: discount can never exceed base amount
        if (discountAmount > base_)
            discountAmount = base_;

        // ── Step D: Net (after discount) ──────────────────────────────────────
        decimal net = base_ - discountAmount;

        // ── Step E: Tax & Toll on net ─────────────────────────────────────────
        decimal tax = Math.Floor(net * taxPercent / 100m);
        // Tax and toll are each taken on the net and floored on their own; 99,999 at 10% and 9%
        // gives 9,999 + 8,999.
        decimal toll = Math.Floor(net * tollPercent / 100m);

        // ── Step F: Total ─────────────────────────────────────────────────────
        decimal total = net + tax + toll;

        return new InvoiceLineResult
        {
            BaseAmount = base_,
            DiscountAmount = discountAmount,
            NetAmount = net,
            TaxAmount = tax,
            TollAmount = toll,
            TotalAmount = total,
        };
    }
}
