/*
 * MediatR request answered with a BaseCommandResponse wrapping a CompanyInfoDto; its properties
 * match GetCompanyInfoQuery, so only the type and Display name differ.
 */
using MediatR;
using System.ComponentModel.DataAnnotations;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.General.CompanyInfo;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.General.CompanyInfo.Queries;

[Display(Name = "GetCompanyInfoByDatabase")]
public class GetCompanyInfoByDatabaseQuery : IRequest<BaseCommandResponse<CompanyInfoDto>>
{
    public bool LoadPicThumb { get; set; }
    /// <summary>
    /// Nullable, so it may be left unset.
    /// </summary>
    public string? DatabaseName { get; set; }
}
