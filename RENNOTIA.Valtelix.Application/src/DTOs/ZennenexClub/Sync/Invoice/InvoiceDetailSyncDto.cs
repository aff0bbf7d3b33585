/*
 * One invoice line sent in a sync, keyed by its invoice id. Price, extra price, quantity (a
 * double) and product id are all nullable.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.ZennenexClub.Sync.Invoice
{
    public class InvoiceDetailSyncDto
    {
        public long InvoiceId { get; set; }
        public int? Price { get; set; }
        public int? ExtraPrice { get; set; }
        public double? Quantity { get; set; }
        public int? ProductId { get; set; }
    }
}
