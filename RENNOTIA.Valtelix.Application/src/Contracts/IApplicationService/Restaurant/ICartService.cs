/*
 * Cart editing operations: add, increase, decrease, update and remove items, renumber rows, fill
 * the session or return a cart from an invoice id, replace, read and clear.
 */
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.DigitalMenu;

namespace RENNOTIA.Valtelix.Application.Contracts.IApplicationService.Restaurant;

public interface ICartService
{
    void AddOrDecreaseItems(List<CartItem> items);
    void AddOrIncreaseItem(CartItem item, bool addLastQty);
    void UpdateItem(CartItem item);
    void FixRowNumbers(int rowNumber);
    void RemoveOrDecreaseItem(CartItem item);
    Task FillSessionByFactureId(long factureId);
    Task<Cart> GetCartByFactorId(long factoreId);
    void UpdateCart(Cart cart);
    Cart GetCart();
    void ClearCart();
}
