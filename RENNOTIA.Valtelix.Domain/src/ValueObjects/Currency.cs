namespace RENNOTIA.Valtelix.Domain.ValueObjects;

/// <summary>
/// The currency of an amount: its type code and the rate to the base currency.
/// </summary>
public class Currency
{
    public Currency(decimal? rate, long currencyTypeCode)
    {
        Rate = rate;
        CurrencyTypeCode = currencyTypeCode;
    }

    public decimal? Rate { get; }
    public long CurrencyTypeCode { get; }
}
