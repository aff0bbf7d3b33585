/*
 * Tax payer settings held as strings: type, memory id, private key, api, user, token, from and to
 * dates and numbering method, plus the SendOnlyControled flag. Each string is non-nullable but
 * stays null until assigned.
 */
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Shared.Common.Enums;
using RENNOTIA.Shared.Common.Models;

namespace RENNOTIA.Valtelix.Application.DTOs.General.KeyValue;

public class TaxPayersKeyValueDto
{
    public string Type { get; set; } = null!;

    public string MemoryId { get; set; } = null!;

    public string PrivateKey { get; set; } = null!;

    public string Api { get; set; } = null!;

    public string User { get; set; } = null!;

    public string Token { get; set; } = null!;

    public string FromDate { get; set; } = null!;

    public string ToDate { get; set; } = null!;

    public string NumberingMethod { get; set; } = null!;

    public bool SendOnlyControled { get; set; }
}
