/*
 * A request that records credit used against an invoice, built on the base discount request.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.ZennenexClub.Discount;

public class RestaurantSetDiscountUsedRequest : BaseDiscountRequest
{
    public int InvoiceId { get; set; }

    public string Phone { get; set; }

    public int UsedCredit { get; set; }
}
