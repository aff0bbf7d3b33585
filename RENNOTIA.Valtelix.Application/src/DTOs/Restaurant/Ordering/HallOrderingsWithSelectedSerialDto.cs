/*
 * Bundles a list of hall orders with a list of selected invoice serials. Both lists may be null,
 * while OrderData starts as a new Order.
 */
using RENNOTIA.Valtelix.Application.Models;
namespace RENNOTIA.Valtelix.Application.DTOs.Restaurant.Ordering;

public class HallOrderingsWithSelectedSerialDto
{
    public List<long>? SelectedInvoiceSerials { get; set; }
    public List<HallOrderingDto>? HallOrdering { get; set; }
    public Order OrderData { get; set; } = new();
}
