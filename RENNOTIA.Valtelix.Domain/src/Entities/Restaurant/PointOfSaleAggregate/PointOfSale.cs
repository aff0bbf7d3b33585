using System.ComponentModel.DataAnnotations.Schema;

namespace RENNOTIA.Valtelix.Domain.Entities.Restaurant.PointOfSaleAggregate;

/// <summary>
/// A restaurant point of sale, stored in Sl_PointOfSale (StoreCode in WareHouseCode, IsPos in
/// IsPosCash). Its users, POS devices and wallets are link rows written with it.
/// </summary>
[Table("Sl_PointOfSale")]
public class PointOfSale
{
    public short Code { get; set; }
    public string Name { get; set; } = null!;
    public short? LocationCode { get; set; }
    public long? CashDeskCode { get; set; }
    public long? StoreCode { get; set; }
    public bool IsCash { get; set; }
    public bool IsPos { get; set; }
    public bool IsCheque { get; set; }
    public bool IsWallet { get; set; }
    public bool IsPaymentGateway { get; set; }
    public bool IsDebit { get; set; }
    public decimal? MaxCash { get; set; }
    public decimal? MaxCheque { get; set; }
    public string? Summary { get; set; }
    public List<PointOfSale_User> Users { get; set; } = [];
    public List<PointOfSale_Pos> POS { get; set; } = [];
    public List<PointOfSale_Wallet> Wallets { get; set; } = [];

    public PointOfSale()
    {
    }

    /// <summary>
    /// A null code is stored as 0, so the insert assigns the next free code.
    /// </summary>
    public PointOfSale(string name, short? locationCode, long? cashDeskCode, long? storeCode, bool isCash, bool isPos,
        bool isCheque, bool isWallet, bool isPaymentGateway, bool isDebit, decimal? maxCash, decimal? maxCheque,
        string? summary, short? code = null)
    {
        Name = name;
        LocationCode = locationCode;
        CashDeskCode = cashDeskCode;
        StoreCode = storeCode;
        IsCash = isCash;
        IsPos = isPos;
        IsCheque = isCheque;
        IsWallet = isWallet;
        IsPaymentGateway = isPaymentGateway;
        IsDebit = isDebit;
        MaxCash = maxCash;
        MaxCheque = maxCheque;
        Summary = summary;
        Code = code ?? 0;
    }

    public void AddUser(int userCode)
    {
        Users.Add(new PointOfSale_User { PointOfSaleCode = Code, UserCode = userCode });
    }

    public void AddPos(long posCode)
    {
        POS.Add(new PointOfSale_Pos { PointOfSaleCode = Code, PosCode = posCode });
    }

    public void AddWallet(long walletCode)
    {
        Wallets.Add(new PointOfSale_Wallet { PointOfSaleCode = Code, WalletCode = walletCode });
    }
}
