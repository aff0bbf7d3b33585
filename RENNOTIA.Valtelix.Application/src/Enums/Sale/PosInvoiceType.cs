/*
 * Sale is 0, so an unset value of this type reads as a sale.
 */
namespace RENNOTIA.Valtelix.Application.Enums.Sale
{
    public enum PosInvoiceType
    {
        Sale = 0,
        ReturnSale = 1
    }
}
