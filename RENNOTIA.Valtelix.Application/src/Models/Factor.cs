/*
 * Holds one customer's details with a list of orders, and an order paired with optional login
 * information; Customer, Orders, Order and LoginInfos start as new instances, not null.
 */
namespace RENNOTIA.Valtelix.Application.Models
{
    public class Factor
    {
        
        public CustomerInfo Customer { get; set; } = new CustomerInfo();

        public List<Order> Orders { get; set; }= new List<Order>();
    }
    public class OrderViewModel
    {
        public Order Order { get; set; } = new Order();
        public TGn_LoginInfo? LoginInfos { get; set; } = new TGn_LoginInfo();
    }
    public class CustomerInfo
    {
        public string? CorrespondentTitle { get; set; }
        public string CorrespondentCode { get; set; }
        public string? Mobile { get; set; }
        public string? SubscriberCode { get; set; }
    }
}
