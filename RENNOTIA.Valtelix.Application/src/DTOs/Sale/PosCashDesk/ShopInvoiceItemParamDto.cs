/*
 * Extends WareHouseDocumentItemParamDto with per-line Discount, Tax and Toll amounts, so one item
 * carries the inherited warehouse fields plus these three. A separate class with the same name
 * exists in the ShopInvoice namespace, so the using directives decide which one a file gets.
 */
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.WareHouseDocument;

namespace RENNOTIA.Valtelix.Application.DTOs.Sale.PosCashDesk;
public class ShopInvoiceItemParamDto: WareHouseDocumentItemParamDto
{
    public decimal Discount { get; set; }
    /// <summary>
    /// مالیات
    /// </summary>
    public decimal Tax { get; set; }
    /// <summary>
    /// عوارض
    /// </summary>
    public decimal Toll { get; set; }
}
