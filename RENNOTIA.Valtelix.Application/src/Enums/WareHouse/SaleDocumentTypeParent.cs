/*
 * Repeats the DocumentTypeParent codes for sale, purchase, their returns and pre-invoice, each
 * with a Persian display label.
 */
using System.ComponentModel;

namespace RENNOTIA.Valtelix.Application.Enums.WareHouse;

public enum SaleDocumentTypeParent
{
    [Description("فروش")]
    Sale =1 ,
    [Description("خرید")]
    Purchase = 2,
    [Description("برگشت از فروش")]
    ReturnSale=10 ,
    [Description("برگشت از خرید")]
    ReturnPurchase=13 ,
    [Description("پیش فاکتور")]
    PreInvoice=20 ,
}
