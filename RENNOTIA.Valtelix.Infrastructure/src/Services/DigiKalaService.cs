/*
 * Holds an asynchronous variant lookup that takes a private key, plus private shapes for one
 * variant: its fulfilment and delivery cost, a product title and image, five stock figures as
 * decimals, and reference and selling prices as long integers.
 */
namespace RENNOTIA.Valtelix.Infrastructure.Services;

public class DigiKalaService
{
    public async Task GetVariants(string privateKey)
    {
       
    }

    private sealed class Variant
    {
        public long fulfilment_and_delivery_cost { get; set; }
        public Product product { get; set; }
        public Stock stock { get; set; }
        public Price price { get; set; }
    }

    private sealed class Product
    {
        public string title { get; set; }
        public string image { get; set; }
    }

    private sealed class Stock
    {
        public decimal seller_stock { get; set; }
        public decimal dk_stock { get; set; }
        public decimal selling_stock { get; set; }
        public decimal seller_reserved_stock { get; set; }
        public decimal dk_reserved_stock { get; set; }
    }

    private sealed class Price
    {
        public long reference_price { get; set; }
        public long selling_price { get; set; }
    }
}
