/*
 * Keeps a restaurant order cart in the store behind the cart provider, applying each edit by
 * loading the stored cart, changing its item list and saving the whole cart back. Item edits find
 * rows either by row number or by product key; newlines in the incoming key are turned into spaces
 * before matching. Two methods build a cart from an existing invoice fetched through a mediator
 * query and number its rows in steps of 1000. One of them stores that cart and the other only
 * returns it.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IApplicationProvider.Restaurant;
using RENNOTIA.Valtelix.Application.Contracts.IApplicationService.Restaurant;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.DigitalMenu;
using RENNOTIA.Valtelix.Application.Features.Restaurant.Ordering.Queries;
using RENNOTIA.Valtelix.Application.Models;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.ApplicationService.Restaurant;
public class CartService : ICartService
{
    /// <summary>
    /// The cart lives behind this provider, so every method reads and writes the whole cart through
    /// it instead of holding one in a field.
    /// </summary>
    private readonly ICartProvider _provider;
    private readonly IMediator _mediator;

    public CartService(ICartProvider provider, IMediator mediator)
    {
        _provider = provider;
        _mediator = mediator;
    }

    public void UpdateCart(Cart cart)
    {
        if (cart == null)
            throw new ArgumentNullException(nameof(cart));

        // A missing item list is replaced with an empty one so the saved cart never carries a null
        // list.
        if (cart.Items == null)
            cart.Items = new List<CartItem>();

        _provider.SaveCart(cart);
    }

    /// <summary>
    /// When several rows share rowNumber, they are renumbered consecutively from that number in
    /// list order. For example, three rows at 2000 become 2000, 2001 and 2002. The cart is saved
    /// even when nothing changed.
    /// </summary>
    public void FixRowNumbers(int rowNumber)
    {
        var cart = _provider.GetCart();
        var items = cart.Items.Where(s => s.rowNo == rowNumber).ToList();
        if (items.Count > 1)
        {
            var counter = rowNumber;
            foreach (var item in items)
            {
                item.rowNo = counter;
                counter++;
            }
        }
        _provider.SaveCart(cart);
    }

    public void UpdateItem(CartItem item)
    {
        var cart = _provider.GetCart();
        // Only the first row with this row number is matched and replaced. When no row matches,
        // nothing is saved.
        var existingItem = cart.Items.Where(i => i.rowNo == item.rowNo).FirstOrDefault();

        if (existingItem == null) return;

        cart.Items.Remove(existingItem);
        // The replacement keeps the stored row number, discount and auto-open flag, and goes to
        // the end of the list. A quantity of zero or less just drops the row.
        if (item.Qty > 0)
            cart.Items.Add(new CartItem { ProductCode = item.ProductCode, FactorDetailCode = item.FactorDetailCode, Price = item.Price, Qty = item.Qty, Modifiers = item.Modifiers, Description = item.Description, rowNo = existingItem.rowNo, Discount = existingItem.Discount, AutoOpenModifierModal = existingItem.AutoOpenModifierModal });
        _provider.SaveCart(cart);
    }

    public void AddOrIncreaseItem(CartItem item, bool addLastQty)
    {
        var cart = _provider.GetCart();
        // Only the incoming key has newlines replaced; stored keys are compared as they are.
        var existingItem = cart.Items.Where(i => i.ProductKey == item.ProductKey.Replace("\n", " ")).FirstOrDefault();
        if (existingItem == null)
        {
            cart.Items.Add(new CartItem { ProductCode = item.ProductCode, FactorDetailCode = item.FactorDetailCode, Price = item.Price, Qty = item.Qty, Modifiers = item.Modifiers, Description = item.Description, rowNo = item.rowNo });
        }
        else
        {
            cart.Items.Remove(existingItem);
            if (item.Qty > 0)
            {
                // With addLastQty, the quantities are summed (stored 2 plus incoming 3 gives 5);
                // otherwise the incoming quantity replaces the stored one. The row is re-added at
                // the end of the list, and a quantity of zero or less drops it.
                existingItem.Qty = (addLastQty ? item.Qty + existingItem.Qty : item.Qty);
                cart.Items.Add(existingItem);
            }
        }
        _provider.SaveCart(cart);
    }

    public void RemoveOrDecreaseItem(CartItem item)
    {
        if (item is null)
            throw new ArgumentNullException(nameof(item));

        var cart = _provider.GetCart();
        // The stored quantity is set to the incoming quantity rather than reduced by it. A
        // quantity of zero or less removes the row, and an unmatched key leaves the items
        // unchanged, though the cart is still saved.
        var existingItem = cart.Items.Where(i => i.ProductKey == item.ProductKey.Replace("\n", " ")).FirstOrDefault();
        if (existingItem != null)
        {
            cart.Items.Remove(existingItem);
            if (item.Qty > 0)
            {
                existingItem.Qty = item.Qty;
                cart.Items.Add(existingItem);
            }
        }

        _provider.SaveCart(cart);
    }

    public void AddOrDecreaseItems(List<CartItem> items)
    {
        // Starts from an empty cart, so the stored items are replaced rather than merged. Input
        // rows with the same key collapse into one row with summed quantities, keeping the first
        // row's other fields.
        var cart = new Cart();
        foreach (var item in items)
        {
            var existingItem = cart.Items.FirstOrDefault(s => s.ProductKey == item.ProductKey);
            if (existingItem != null)
            {
                existingItem.Qty += item.Qty;
            }
            else
            {
                cart.Items.Add(new CartItem { ProductCode = item.ProductCode, FactorDetailCode = item.FactorDetailCode, Price = item.Price, Qty = item.Qty, Modifiers = item.Modifiers, Description = item.Description, rowNo = item.rowNo });
            }
        }

        _provider.SaveCart(cart);
    }

    public async Task FillSessionByFactureId(long factureId)
    {
        // A non-positive id returns without touching the stored cart.
        if (factureId <= 0) return;
        var factorData = (await _mediator.Send(new GetBuildFactorOrderQuery { OrderData = new Order { FactorCode = factureId } })).Data;
        var cart = new Cart();
        // Only primary details are loaded here. Rows are numbered 1000, 2000, 3000 and so on, and
        // the unit price is the line total divided by quantity: SumPrice 90 with Qty 3 gives 30.
        var counter = 1000;
        foreach (var detail in factorData.OrderDetails.Where(x => x.IsPrimary))
        {
            cart.Items.Add(new CartItem
            {
                FactorDetailCode = detail.Code,
                ProductCode = detail.ProductCode,
                Price = detail.SumPrice / detail.Qty,
                Discount = detail.Discount,
                Qty = (int)detail.Qty,
                Description = detail.Description,
                AutoOpenModifierModal = detail.HasAutoOpenModifier,
                Modifiers = detail.Modifiers.ToDictionary(s => s.Name, s => (long)s.Code),
                rowNo = counter
            });
            counter += 1000;
        }
        _provider.SaveCart(cart);
    }

    public async Task<Cart> GetCartByFactorId(long factoreId)
    {
        // Unlike FillSessionByFactureId, this includes every detail, not only primary ones, and
        // never saves the result. A non-positive id yields an empty cart.
        if (factoreId <= 0) return new();
        var factorData = (await _mediator.Send(new GetBuildFactorOrderQuery { OrderData = new Order { FactorCode = factoreId } })).Data;
        var cart = new Cart();
        var counter = 1000;
        foreach (var detail in factorData.OrderDetails)
        {
            cart.Items.Add(new CartItem
            {
                FactorDetailCode = detail.Code,
                ProductCode = detail.ProductCode,
                Price = detail.SumPrice / detail.Qty,
                Discount = detail.Discount,
                Qty = (int)detail.Qty,
                Description = detail.Description,
                AutoOpenModifierModal = detail.HasAutoOpenModifier,
                Modifiers = detail.Modifiers.ToDictionary(s => s.Name, s => (long)s.Code),
                rowNo = counter
            });
            counter += 1000;
        }
        return cart;
    }

    public Cart GetCart()
    {
        return _provider.GetCart();
    }

    public void ClearCart()
    {
        // Clearing is left entirely to the provider.
        _provider.Clear();
    }

}
