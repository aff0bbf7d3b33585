/*
 * Adds an IsPrimary flag to the fields inherited from ShopInvoiceItemDto.
 */
using RENNOTIA.Valtelix.Application.DTOs.Sale.ShopInvoice;
namespace RENNOTIA.Valtelix.Application.DTOs.Restaurant.Ordering;

public class OrderingInvoiceItemDto : ShopInvoiceItemDto
{
    public bool IsPrimary { get; set; }
}
