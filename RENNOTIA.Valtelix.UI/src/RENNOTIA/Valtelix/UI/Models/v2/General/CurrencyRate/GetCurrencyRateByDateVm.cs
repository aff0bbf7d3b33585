/*
 * Pairs a currency type code with an optional local date string.
 */
namespace RENNOTIA.Valtelix.UI.Models.v2.General.CurrencyRate;

public sealed class GetCurrencyRateByDateVm
{
    public long CurrencyTypeCode { get; set; }

    public string? DateLocal { get; set; }
}
