/*
 * Currency rate view with its currency type's code, name and decimal count, the rate, a summary,
 * and its start given as a DateTime plus local date and time strings; nothing here keeps these
 * three in step.
 */
using RENNOTIA.Shared.Common.Models;

#nullable disable

namespace RENNOTIA.Valtelix.Application.DTOs.General.CurrencyRate;

public sealed class CurrencyRateDto
{
    public long Code { get; set; }

    public long CurrencyTypeCode { get; set; }

    public string CurrencyTypeName { get; set; }

    public int CurrencyTypeDecimalCount { get; set; }

    public decimal Rate { get; set; }

    public string Summary { get; set; }

    public DateTime FromDate { get; set; }

    public string FromDateLocal { get; set; }

    public string FromTime { get; set; }
}
