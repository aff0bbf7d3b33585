/*
 * hall is 1; takeaway and delivery follow as 2 and 3.
 */
namespace RENNOTIA.Valtelix.Application.Models.Enums
{
    public enum SaleTypes
    {
        none=-1,
        hall=1,
        takeaway,
        delivery,
    }
}
