namespace RENNOTIA.Valtelix.Application.DTOs.Sale.SaleModel;

/// <summary>
/// The way a sale model takes payment by default, one for each of its CanPayBy flags; the
/// payment's Code then names the cash desk, card reader or wallet of that way.
/// </summary>
public enum DefaultPaymentType
{
    Cash = 1,
    Pos = 2,
    Gateway = 3,
    Wallet = 4,
    Debit = 5
}
