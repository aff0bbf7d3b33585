/*
 * Pairs a product code with its name.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Production.Info
{
    public class ProductInfo
    {
        public long ProductCode { get; set; }
        public string ProductName { get; set; }
    }
}
