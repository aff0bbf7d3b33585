/*
 * Models a digital-menu cart and derives every total from its lists. Total, PayablePrice (on
 * read), TotalDiscountPrice and TotalTaxPrice are recomputed on each access from Items and
 * ExtraPrice, so changing an item or charge is reflected at once. CartItem builds a key that
 * groups lines sharing product, modifier keys and description. DigitalMenuCartDto wraps the cart
 * with the current module, the table details and a shared database code.
 */
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.Modifier;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Domain.Enums.Restaurant;

namespace RENNOTIA.Valtelix.Application.DTOs.Restaurant.DigitalMenu
{
    public class Cart
    {
        private decimal _payablePrice;

        public List<CartItem> Items { get; set; } = [];
        /// <summary>
        /// Sums only SumPrice, without tax, discount or extra charges; an empty Items list gives 0.
        /// </summary>
        public decimal Total => Items.Sum(i => i.SumPrice);
        public decimal PayablePrice
        {
            // Takes each item's SumPrice plus its TaxPrice minus its Discount, then adds Price,
            // Toll and Tax of every extra charge. For example, one item with SumPrice 100,
            // TaxPrice 9 and Discount 10 gives 99, one charge with Price 20, Toll 1 and Tax 2
            // gives 23, and the result is 122. If Items or ExtraPrice is set to null, LINQ's Sum
            // throws.
            get => Items.Sum(i => (i.SumPrice + i.TaxPrice - i.Discount)) + ExtraPrice.Sum(s => s.Price + s.Toll + s.Tax);
            set => _payablePrice = value;
        }

        public decimal TotalDiscountPrice => Items.Sum(s => s.Discount);
        /// <summary>
        /// Adds item TaxPrice to the Toll and Tax of extra charges; for the example above that is 9
        /// + 1 + 2 = 12.
        /// </summary>
        public decimal TotalTaxPrice => Items.Sum(s => s.TaxPrice) + ExtraPrice.Sum(s => s.Toll + s.Tax);
        public decimal RoundAmount { get; set; }
        public decimal RoundAmountBase { get; set; }
        public List<ChargeInvoice> ExtraPrice { get; set; } = [];
        public List<ModifierDetailDto> AllModifiersDetail { get; set; } = [];
    }

    public class CartItem
    {
        /// <summary>
        /// Made of ProductCode, the sorted modifier keys and the description with newlines turned
        /// into spaces, joined by underscores. For example, code 5, modifiers {b, a} and
        /// description "no\nice" give "5_a,b_no ice". With no modifiers and a null description the
        /// key is "5__". Modifier values are not part of the key.
        /// </summary>
        public string ProductKey => $"{ProductCode}_{GetNormalize()}_{Description?.Replace("\n", " ") ?? ""}";
        public long FactorDetailCode { get; set; }
        public long ProductCode { get; set; }
        public string? Name { get; set; }
        public decimal SumPrice { get; set; }
        public decimal Price { get; set; }
        public decimal Discount { get; set; }
        public string? Image { get; set; }
        public int Qty { get; set; }
        public decimal TaxPrice { get; set; }
        public string? Description { get; set; }
        public decimal Tax { get; set; }
        public decimal Toll { get; set; }
        public int rowNo { get; set; }
        /// <summary>
        /// Defaults to true, so a new item asks for the modifier dialog unless this is cleared.
        /// </summary>
        public bool AutoOpenModifierModal { get; set; } = true;
        /// <summary>
        /// Keys feed ProductKey through GetNormalize, while ModifiersDetails holds the full
        /// modifier data separately.
        /// </summary>
        public Dictionary<string, long> Modifiers { get; set; } = [];
        public List<ModifierDto> ModifiersDetails { get; set; } = [];

        private string GetNormalize()
        {
            // Null or empty modifiers give an empty segment. Otherwise the keys are sorted with
            // the default string comparer, so the same set added in a different order yields the
            // same key.
            if (Modifiers == null || Modifiers.Count == 0) return "";
            return string.Join(',', Modifiers.Keys.Order());
        }
    }

    /// <summary>
    /// Wraps a cart, which may be null, with the current module, the hall and table details, and a
    /// shared database code.
    /// </summary>
    public class DigitalMenuCartDto
    {
        public Cart? Cart { get; set; }
        public MelroriaModule CurrentModule { get; set; }
        public Hall.HallTableNameDto TableInfo { get; set; }
        public string SharedDbCode { get; set; }
    }
}
