/*
 * Correspondent joined with its group, subsidiary account, detail account and currency, each given
 * by code and name; sealed.
 */
using RENNOTIA.Shared.Common.Models;

namespace RENNOTIA.Valtelix.Application.DTOs.General.Correspondent;

public sealed class CorrespondentWithAccountDto
{
    /// <summary>
    /// Code is a string here, unlike the long Code of the other correspondent types, so it must be
    /// converted before matching them.
    /// </summary>
    public string Code { get; set; } = null!;

    public string Name { get; set; } = null!;

    public long GroupCode { get; set; }

    public string GroupName { get; set; } = null!;

    public string? NationalCode { get; set; }

    public string? MobileNo { get; set; }

    public string? Address { get; set; }

    public long SubsidiaryAccountCode { get; set; }

    public string SubsidiaryAccountName { get; set; } = null!;

    public long DetailAccountCode { get; set; }

    public string DetailAccountName { get; set; } = null!;

    public long CurrencyCode { get; set; }

    public string CurrencyName { get; set; } = null!;
}
