/*
 * Rate input: currency type code, rate, start DateTime, and optional time and summary strings.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.General.CurrencyRate;

public class CurrencyRateParamDto
{
    public long CurrencyTypeCode { get; set; }

    public decimal Rate { get; set; }

    public string? FromTime { get; set; }

    public string? Summary { get; set; }

    public DateTime FromDate { get; set; }
}
