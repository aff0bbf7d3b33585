/*
 * Holds aggregates for an order list: order and total counts, and price, cash, transfer and net
 * sums, with Pre-suffixed price, cash and transfer sums beside them.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Restaurant.Ordering;


public class AllOrderSummeryDto
{
    public int OrderCount { get; set; }

    public decimal SumPrice { get; set; }

    public decimal SumCash { get; set; }

    public decimal SumTransfer { get; set; }

    public decimal SumNetPrice { get; set; }

    public int TotalCount { get; set; }

    public decimal SumPricePre { get; set; }

    public decimal SumCashPre { get; set; }

    public decimal SumTransferPre { get; set; }
}
