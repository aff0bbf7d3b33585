/*
 * Shipping cost setting: optional product code, optional default amount and an editable flag.
 */
using RENNOTIA.Shared.Common.Enums;
using RENNOTIA.Shared.Common.Models;

namespace RENNOTIA.Valtelix.Application.DTOs.General.KeyValue;

public class MelroriaShippingCostKeyValueDto
{
    public long? ProductCode { get; set; }

    public decimal? DefaultAmount { get; set; }

    public bool IsEditable { get; set; }
}
