/*
 * Input for creating or editing a point of sale. It carries the header's settings without its code
 * or display names, adds an IsPos flag, and holds the linked user, pos and wallet ID lists.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Restaurant.PointOfSale;

public class PointOfSaleParamDto
{
    public string Name { get; set; }

    public short? LocationCode { get; set; }

    public long? CashDeskCode { get; set; }

    public long? StoreCode { get; set; }



    public bool IsCash { get; set; }

    public bool IsCheque { get; set; }

    public bool IsWallet { get; set; }

    public bool IsPaymentGateway { get; set; }

    public bool IsDebit { get; set; }

    public bool IsPos { get; set; }



    public decimal? MaxCash { get; set; }

    public decimal? MaxCheque { get; set; }

    public string? Summary { get; set; }

    /// <summary>
    /// These three lists have no initializer, so they are null unless the caller supplies them.
    /// </summary>
    public IEnumerable<int> Users { get; set; }

    public IEnumerable<long> Pos { get; set; }

    public IEnumerable<long> Wallets { get; set; }






}
