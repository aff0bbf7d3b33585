/*
 * Stores the shopping cart in the ASP.NET Core session as JSON under one fixed key. GetCart
 * deserialises it, SaveCart overwrites it and Clear removes it. Each call needs a current
 * HttpContext with session enabled.
 */
using System.Text.Json;
using RENNOTIA.Valtelix.Application.Contracts.IApplicationProvider.Restaurant;
using Microsoft.AspNetCore.Http;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.DigitalMenu;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.ApplicationProvider.Restaurant;

public  class CartProvider : ICartProvider
{
   private const string CartKey = "shopping_cart";
   private readonly IHttpContextAccessor _context;

   public CartProvider(IHttpContextAccessor context)
   {
      _context = context;
   }

   public void Clear()
      => _context.HttpContext.Session.Remove(CartKey);

   public Cart GetCart()
   {
      string sessionCart = _context.HttpContext.Session.GetString(CartKey);
      // A missing or empty session value gives a new empty Cart rather than null, so callers can
      // add to it straight away.
      if (string.IsNullOrEmpty(sessionCart))
      {
         return new Cart();
      }

      return JsonSerializer.Deserialize<Cart>(sessionCart);
   }
   
   public void SaveCart(Cart cart)
   {
      // The whole cart is serialised again on each save, replacing the earlier value.
      string json = JsonSerializer.Serialize(cart);
      _context.HttpContext.Session.SetString(CartKey, json);
   }
}
