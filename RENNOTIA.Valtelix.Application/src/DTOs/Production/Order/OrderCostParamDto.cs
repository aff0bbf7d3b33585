/*
 * Input for adding a cost to an order: order serial, cost type, decimal amount and summary.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Production.Order
{
    public class OrderCostParamDto
    {
        public long OrderSerial { get; set; }
        public long CostTypeCode { get; set; }
        public decimal Amount { get; set; }
        public string Summary { get; set; }
    }
}
