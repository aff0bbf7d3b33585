/*
 * Reads, saves and clears a Cart held by the implementing store.
 */
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.DigitalMenu;

namespace RENNOTIA.Valtelix.Application.Contracts.IApplicationProvider.Restaurant;

public interface ICartProvider
{
    Cart GetCart();
    void SaveCart(Cart cart);
    void Clear();
}
