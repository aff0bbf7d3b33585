/*
 * Counts how many items fall under one integer customer type.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Common
{
    public class CloudInvoiceCountDto
    {
        public int Qty { get; set; }
        public int CustomerType { get; set; }
    }
}
