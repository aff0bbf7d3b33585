/*
 * Converts a digital-menu cart into a basket of products and back again, using two AutoMapper maps
 * defined in one constructor. In the forward map, cart items become primary basket products and
 * extra charges become non-primary products appended after them. The reverse map splits the basket
 * on IsPrimary: primary products rebuild cart items, and the rest rebuild the extra charges. Only
 * Products and Cart are set explicitly; any other members are left to AutoMapper's name-based
 * matching.
 */
using AutoMapper;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.DigitalMenu;
using RENNOTIA.Valtelix.Application.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RENNOTIA.Valtelix.Application.Mappers
{
    /// <summary>
    /// Both maps are declared in the constructor, so they take effect only once this profile is
    /// added to a mapper configuration.
    /// </summary>
    public class MappingDigitalMenuBasket : Profile
    {
        /// <summary>
        /// Numbering follows list position, not rowNo. For example, with 3 items and 2 extras, the
        /// items get Code 1, 2 and 3, and IsLast is true only on the third; the extras get Id and
        /// Code 4 and 5. Modifier values {5, 7} give ModifierCode [5, 7], NewModifierCode "5,7" and
        /// a modifier Qty of 2; null modifiers give an empty list, "" and 0. In the reverse map,
        /// (int) truncates quantities, so 2.7 becomes 2. Each modifier code becomes both key and
        /// value, so code 12 yields the entry "12" → 12.
        /// </summary>
        public MappingDigitalMenuBasket()
        {
            // Mapping from DigitalMenuCartDto to Basket
            CreateMap<DigitalMenuCartDto, Basket>()
                .ForMember(d => d.Products, opt => opt.MapFrom(src =>
                    // Cart items as primary products
                    src.Cart.Items.Select((item, index) => new BasketProduct {
                        Id = item.rowNo,
                        Code = index + 1,
                        ProductCode = item.ProductCode,
                        Discount = item.Discount,
                        Qty = item.Qty,
                        Description = item.Description,

                        // ModifierCode is a list of IDs (shorts)
                        ModifierCode = item.Modifiers != null
                            ? item.Modifiers.Values.Select(v => (short)v).ToList()
                            : new List<short>(),

                        IsPrimary = true,
                        SumPrice = item.SumPrice,
                        IsLast = index == src.Cart.Items.Count - 1,

                        NewModifier = new ChangedModifier {
                            Description = item.Description,
                            NewModifierCode = item.Modifiers != null
                                ? string.Join(",", item.Modifiers.Values)
                                : "",
                            ProductCode = item.ProductCode,
                            Qty = item.Modifiers != null ? item.Modifiers.Count : 0,
                            RowNo = item.rowNo
                        },

                        ProductName = item.Name,
                        Image = item.Image,
                        Tax = item.Tax,
                        Toll = item.Toll,
                        TaxPrice = item.TaxPrice,
                        Price = item.Price
                    })
                    // Extra charges as secondary products
                    .Concat(src.Cart.ExtraPrice.Select((extra, index) => new BasketProduct {
                        Id = src.Cart.Items.Count + index + 1,
                        Code = src.Cart.Items.Count + index + 1,
                        ProductCode = extra.ProductCode,
                        Description = extra.ProductName,
                        Qty = 1m,
                        Discount = 0m,
                        ModifierCode = new List<short>(),
                        IsPrimary = false,
                        SumPrice = extra.Price
                    })).ToList()
                ));

            // Mapping from Basket to DigitalMenuCartDto (for replay)
            CreateMap<Basket, DigitalMenuCartDto>()
                .ForMember(d => d.Cart, opt => opt.MapFrom(src => new Cart {
                    Items = src.Products.Where(p => p.IsPrimary).Select(p => new CartItem {
                        ProductCode = p.ProductCode,
                        Qty = (int)p.Qty,
                        Discount = p.Discount,
                        Description = p.Description,
                        Price = p.Price,
                        TaxPrice = p.TaxPrice,
                        Tax = p.Tax,
                        Toll = p.Toll,
                        Image = p.Image,
                        Name = p.ProductName,
                        Modifiers = p.ModifierCode != null 
                            ? p.ModifierCode.ToDictionary(x => x.ToString(), x => (long)x) 
                            : new Dictionary<string, long>()
                    }).ToList(),
                    ExtraPrice = src.Products.Where(p => !p.IsPrimary).Select(p => new ChargeInvoice {
                        ProductCode = p.ProductCode,
                        ProductName = p.Description,
                        NameInFactor = p.Description,
                        Price = p.SumPrice
                    }).ToList()
                }));
        }
    }
}
