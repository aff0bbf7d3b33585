/*
 * Summarizes a customer's ordering history: order count, totals, average tip, and the last order's
 * amount and serial.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Restaurant.Customer;

public class CustomerOrderSummaryDto
{
    public int DaysSinceLastOrder { get; set; }
    /// <summary>
    /// Nullable, so this may be left unset.
    /// </summary>
    public int? AverageOrderIntervalDays { get; set; }
    public int TotalOrders { get; set; }
    public decimal LastOrderAmount { get; set; }
    public decimal TotalOrderAmount { get; set; }
    public decimal AverageTip { get; set; }
    public long LastOrderSerial { get; set; }
}
