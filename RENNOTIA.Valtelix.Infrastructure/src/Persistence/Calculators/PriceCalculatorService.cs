/*
 * Computes per-unit and per-line sale amounts, flooring results to whole units along the way.
 * CalculatePrice strips embedded tax and toll from a price, and CalculateDiscount and CalculateFi
 * build on it to get a per-unit net price. The tax, toll and value-added methods apply percentages
 * to that net or to a line total after its discount. The Retrieve methods run the other way,
 * recovering a unit price and whole-number tax and toll percents from stored line sums, and
 * CalPriceInfo bundles those into a CalculatorDto keyed by product and sorted modifier codes. Init
 * is the only member that uses the mediator; the rest is pure arithmetic with no shared state.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.ICalculators;
using RENNOTIA.Valtelix.Application.DTOs.Calculator;
using RENNOTIA.Valtelix.Application.DTOs.Sale.SaleModel;
using RENNOTIA.Valtelix.Application.Features.Sale.SaleModel.Queries;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.Calculators
{
    public class PriceCalculatorService : IPriceCalculatorService
    {
        private readonly IMediator _mediator;

        public PriceCalculatorService(IMediator mediator)
        {
            _mediator = mediator;
        }
        /// <summary>
        /// Sends GetSaleModelOnlyQuery for the given code and returns its Data, which may be null.
        /// </summary>
        public async Task<SaleModelDto?> Init(short saleTypeCode)
        {
            var result = await _mediator.Send(new GetSaleModelOnlyQuery() { Code = saleTypeCode });
            return result.Data;
        }
        /// <summary>
        /// When tax is in the price, divides by 1 plus the combined rate and floors, e.g. 119,000
        /// with toll 9 and tax 10 gives factor 1.19 and 100,000; otherwise the price comes back
        /// unchanged.
        /// </summary>
        public decimal CalculatePrice(decimal price, decimal tollPercent, decimal taxPercent, bool taxInPrice)
        {
            if (taxInPrice)
            {
                decimal factor = 1 + (tollPercent + taxPercent) / 100;
                return Math.Floor(price / factor);
            }
            return price;
        }

        /// <summary>
        /// A percent discount is taken on one unit's pre-tax price plus modifier, e.g. (100,000 +
        /// 5,000) × 10% = 10,500; a fixed discount is treated as a line amount and spread per unit,
        /// e.g. 30,000 over qty 4 gives 7,500.
        /// </summary>
        public decimal CalculateDiscount(decimal price, decimal modifierPrice, decimal discount, bool discountIsPercent, bool taxInPrice, decimal tollPercent, decimal taxPercent, decimal qty = 1)
        {
            decimal priceWithModifier = CalculatePrice(price, tollPercent, taxPercent, taxInPrice) + modifierPrice;

            if (discountIsPercent)
                return Math.Floor((priceWithModifier * discount) / 100);
            else
                return Math.Floor(discount / qty);
        }

        /// <summary>
        /// Per-unit net price: pre-tax price plus modifier minus the per-unit discount, clamped at
        /// zero and floored; continuing the example, 105,000 − 10,500 = 94,500.
        /// </summary>
        public decimal CalculateFi(decimal price, decimal modifierPrice, decimal discount, bool discountIsPercent,
                                    decimal taxPercent, decimal tollPercent, bool taxInPrice, decimal qty)
        {
            decimal basePrice = CalculatePrice(price, tollPercent, taxPercent, taxInPrice);
            decimal disc = CalculateDiscount(price, modifierPrice, discount, discountIsPercent, taxInPrice, tollPercent, taxPercent, qty);
            decimal result = basePrice + modifierPrice - disc;
            if (result < 0) result = 0; // clamp

            result = Math.Floor(result);
            return result;

        }

        public decimal CalculateTax(decimal fi, decimal taxPercent)
        {
            return Math.Floor((fi * taxPercent) / 100);
        }

        /// <summary>
        /// Taxes the line total after the line discount; a zero or negative net yields 0 rather
        /// than a negative tax.
        /// </summary>
        public decimal CalculateLineTax(decimal sumPrice, decimal lineDiscount, decimal taxPercent)
        {
            if ((sumPrice - lineDiscount) > 0)
            {
                return Math.Floor(((sumPrice - lineDiscount) * taxPercent) / 100);
            }
            return 0;
        }

        public decimal CalculateToll(decimal sumPrice, decimal tollPercent)
        {
            return Math.Floor((sumPrice * tollPercent) / 100);
        }

        public decimal CalculateLineToll(decimal sumPrice, decimal lineDiscount, decimal tollPercent)
        {
            if ((sumPrice - lineDiscount) > 0)
            {
                return Math.Floor(((sumPrice - lineDiscount) * tollPercent) / 100);
            }
            return 0;
        }

        /// <summary>
        /// Adds the unrounded tax and toll and floors once, so it can exceed CalculateTax plus
        /// CalculateToll by one: fi 95 at 9% and 9% gives floor(17.1) = 17, against 8 + 8 = 16.
        /// </summary>
        public decimal CalculateValueAdded(decimal fi, decimal taxPercent, decimal tollPercent)
        {
            return Math.Floor(((fi * taxPercent) / 100) + (fi * tollPercent) / 100);
        }

        public decimal CalculateLineValueAdded(decimal sumPrice, decimal lineDiscount, decimal taxPercent, decimal tollPercent)
        {
            if ((sumPrice - lineDiscount) > 0)
            {
                return Math.Floor((((sumPrice - lineDiscount) * taxPercent) / 100) + ((sumPrice - lineDiscount) * tollPercent) / 100);
            }
            return 0;
        }

        /// <summary>
        /// Recovers the unit price from a line total by removing per-unit modifiers times qty and
        /// dividing by qty, e.g. 220,000 with modifier 5,000 and qty 2 gives 105,000.
        /// </summary>
        public decimal RetrievePrice(decimal sumPrice, decimal modifiers, decimal qty)
        {
            return Math.Floor((sumPrice - (modifiers * qty)) / qty);
        }

        /// <summary>
        /// Recovers the rate as per-unit tax over per-unit net price (price plus modifiers minus
        /// discount / qty), floored to a whole percent; with the figures above, discount 10,000 and
        /// sumTax 18,900 it is 9,450 × 100 / 105,000 = 9. Zero tax returns 0 before any division.
        /// </summary>
        public decimal RetrieveTaxPercent(decimal sumPrice, decimal modifiers, decimal qty, decimal discount, decimal sumTax)
        {
            if (sumTax == 0) return 0;

            decimal price = RetrievePrice(sumPrice, modifiers, qty);

            decimal fiPriceWithModifier = (price + modifiers) - discount / qty;

            return Math.Floor((sumTax / qty) * 100 / fiPriceWithModifier);
        }

        public decimal RetrieveTollPercent(decimal sumPrice, decimal modifiers, decimal qty, decimal discount, decimal sumToll)
        {
            if (sumToll == 0) return 0;

            decimal price = RetrievePrice(sumPrice, modifiers, qty);

            decimal fiPriceWithModifier = (price + modifiers) - discount / qty;

            return Math.Floor((sumToll / qty) * 100 / fiPriceWithModifier);
        }
        /// <summary>
        /// Variant for a known unit price; a zero price or zero tax returns 0.
        /// </summary>
        public decimal RetrieveTaxPercent(decimal price, decimal qty, decimal sumTax)
        {
            if (sumTax == 0 || price == 0) return 0;
            return Math.Floor((sumTax / qty) * 100 / (price));
        }

        public decimal RetrieveTollPercent(decimal price, decimal qty, decimal sumToll)
        {
            if (sumToll == 0 || price == 0) return 0;
            return Math.Floor((sumToll / qty) * 100 / (price));
        }
        /// <summary>
        /// Applies the recovered whole percent to the retrieved unit price, which excludes
        /// modifiers and discount.
        /// </summary>
        public decimal RetrieveTax(decimal sumPrice, decimal modifiers, decimal qty, decimal discount, decimal sumTax)
        {
            decimal price = RetrievePrice(sumPrice, modifiers, qty);
            decimal percent = RetrieveTaxPercent(sumPrice, modifiers, qty, discount, sumTax);
            return Math.Floor((price * percent) / 100);
        }

        public decimal RetrieveToll(decimal sumPrice, decimal modifiers, decimal qty, decimal discount, decimal sumToll)
        {
            decimal price = RetrievePrice(sumPrice, modifiers, qty);
            decimal percent = RetrieveTollPercent(sumPrice, modifiers, qty, discount, sumToll);
            return Math.Floor((price * percent) / 100);
        }

        /// <summary>
        /// ProductKey joins the sorted modifier codes, so product "P1" with [3, 1] gives "P1_1_3"
        /// in any list order, and an empty list gives "P1_". Discount is reported per unit.
        /// </summary>
        public CalculatorDto CalPriceInfo(decimal sumPrice, decimal modifiers, decimal qty, decimal discount, decimal sumTax, decimal sumToll
                                                , string productCode, List<short> modifires)
        {
            string modifiresCode = string.Join('_', modifires.OrderBy(x => x));

            decimal price = RetrievePrice(sumPrice, modifiers, qty);

            return new CalculatorDto()
            {
                Price = Math.Floor(price),
                Discount = Math.Floor(discount / qty),
                TaxPercent = RetrieveTaxPercent(sumPrice, modifiers, qty, discount, sumTax),
                TollPercent = RetrieveTollPercent(sumPrice, modifiers, qty, discount, sumToll),
                ProductKey = productCode + "_" + modifiresCode
            };
        }

        /// <summary>
        /// The result depends only on fi and tollPercent; taxPercent and DirectTollCalculation do
        /// not change it.
        /// </summary>
        public decimal CalculateToll(decimal fi, decimal tollPercent, decimal taxPercent = 0, bool DirectTollCalculation = true)
        {
            return Math.Floor((fi * tollPercent) / 100);
        }

        /// <summary>
        /// Splits off the part of number below the power of ten just above roundBase. With base
        /// 10,000 that power is 100,000: 1,205,000 leaves 5,000 and returns (1,200,000, 5,000),
        /// while 1,234,567 leaves 34,567, which exceeds the base, so the base itself is subtracted,
        /// giving (1,224,567, 0). A zero base returns the number untouched.
        /// </summary>
        public (decimal Rounded, decimal Remainder) SmartRound(decimal number, decimal roundBase)
        {
            if (roundBase == 0) return (number, 0);

            // The digit count comes from the whole part of roundBase written as text.
            int digits = ((long)roundBase).ToString().Length; // فرض: 10000 → 5
            decimal powerOfTen = (decimal)Math.Pow(10, digits);

            decimal remaining = number % powerOfTen;
            decimal sum;

            if (remaining > roundBase)
            {
                sum = number - roundBase;
                remaining = 0;
            }
            else
            {
                sum = number - remaining;
            }

            return (sum, remaining);
        }
    }
}
