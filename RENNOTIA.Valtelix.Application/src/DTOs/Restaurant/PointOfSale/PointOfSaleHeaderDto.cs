/*
 * Point of sale summary: its short code and name, optional location, cash desk and store
 * references each with a display name, and the payment methods it accepts with optional cash and
 * cheque caps.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Restaurant.PointOfSale;

public class PointOfSaleHeaderDto
{
    public short Code { get; set; }

    public string Name { get; set; }

    public short? LocationCode { get; set; }

    public string? LocationName { get; set; }

    public long? CashDeskCode { get; set; }

    public string? CashDeskName { get; set; }

    public long? StoreCode { get; set; }

    public string? StoreName { get; set; }



    public bool IsCash { get; set; }

    /// <summary>
    /// MaxCash and MaxCheque are nullable, so a null cap stays apart from a cap of zero.
    /// </summary>
    public decimal? MaxCash { get; set; }

    public bool IsCheque { get; set; }

    public decimal? MaxCheque { get; set; }

    public bool IsWallet { get; set; }

    public bool IsDebit { get; set; }
    public bool IsPaymentGateway { get; set; }
    public string? Summary { get; set; }
}
