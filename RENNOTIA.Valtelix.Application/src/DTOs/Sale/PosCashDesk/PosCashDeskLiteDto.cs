/*
 * Slim cash-desk record whose Code is int, not long as in PosCashDeskDto.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Sale.PosCashDesk;

public class PosCashDeskLiteDto
{
    public int Code { get; set; }
    public short? ShoppingCenterCode { get; set; }
    public long StoreCode { get; set; }
}
