using System.ComponentModel.DataAnnotations.Schema;

namespace RENNOTIA.Valtelix.Domain.Entities.Production.OrderAggregate
{
    /// <summary>
    /// One direct cost line of a production order card, stored in Tl_SefareshHazineKhadamat. A new
    /// line has no code; the repository numbers it.
    /// </summary>
    [Table("Tl_SefareshHazineKhadamat")]
    public class OrderCost
    {
        public OrderCost(long orderSerial, long costTypeCode, decimal amount, string? summary, long? code)
        {
            OrderSerial = orderSerial;
            CostTypeCode = costTypeCode;
            Amount = amount;
            Summary = summary;
            Code = code ?? 0;
        }

        public long Code { get; set; }
        public long OrderSerial { get; set; }
        public long CostTypeCode { get; set; }
        public decimal Amount { get; set; }
        public string? Summary { get; set; }
    }
}
