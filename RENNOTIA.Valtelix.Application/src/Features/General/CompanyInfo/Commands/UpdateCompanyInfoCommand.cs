/*
 * MediatR command carrying company profile fields for an update, answered with a bool inside
 * BaseCommandResponse. Every text and image field may be null, while IsReal always holds a value.
 */
using MediatR;
using System.ComponentModel.DataAnnotations;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Common.Lock.Commands;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.General.CompanyInfo.Commands;

/// <summary>
/// Display attaches the name UpdateCompanyInfo, which reflection can read. It does not change how
/// MediatR routes the command.
/// </summary>
[Display(Name = "UpdateCompanyInfo")]
public class UpdateCompanyInfoCommand : IRequest<BaseCommandResponse<bool>>
{
    public string? Name { get; set; }
    public string? OwnerName { get; set; }
    public string? MobileNo { get; set; }
    public string? Summary { get; set; }
    public string? Email { get; set; }
    public string? Tel { get; set; }
    public string? Address { get; set; }
    public string? URL { get; set; }
    public string? PostalCode { get; set; }
    public string? EconomicCode { get; set; }
    public string? NationalCode { get; set; }
    /// <summary>
    /// These are raw image bytes. UpdateCompanyInfoValidator caps both PicThumb and Stamp at the
    /// configured AllowFileSize.
    /// </summary>
    public byte[]? PicThumb { get; set; }
    public byte[]? Stamp { get; set; }
    /// <summary>
    /// Not nullable, so an omitted value arrives as false.
    /// </summary>
    public bool IsReal { get; set; }
}
