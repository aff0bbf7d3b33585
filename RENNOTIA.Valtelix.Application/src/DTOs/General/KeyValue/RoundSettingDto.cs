/*
 * Rounding setting: an enable flag and a base amount that defaults to 0.
 */
using RENNOTIA.Shared.Common.Enums;
using RENNOTIA.Shared.Common.Models;

namespace RENNOTIA.Valtelix.Application.DTOs.General.KeyValue;

public class RoundSettingDto
{
    public bool AllowRound { get; set; }

    public decimal RoundAmountBase { get; set; }
}
