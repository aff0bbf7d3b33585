/*
 * Service cost setting: optional product code and amount, a percent flag, and sale model codes
 * kept together in one string.
 */
using RENNOTIA.Shared.Common.Enums;
using RENNOTIA.Shared.Common.Models;

namespace RENNOTIA.Valtelix.Application.DTOs.General.KeyValue;

public class MelroriaServiceCostKeyValueDto
{
    public long? ProductCode { get; set; }

    public decimal? Amount { get; set; }

    public bool IsPercent { get; set; }

    public string SaleModelCodes { get; set; } = null!;
}
