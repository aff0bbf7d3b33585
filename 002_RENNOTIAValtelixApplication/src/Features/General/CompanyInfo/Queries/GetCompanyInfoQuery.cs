using System.ComponentModel.DataAnnotations;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.General.CompanyInfo;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.General.CompanyInfo.Queries;

[Display(Name = "GetCompanyInfo")]
public class GetCompanyInfoQuery : IRequest<BaseCommandResponse<CompanyInfoDto>>
{
    public bool LoadPicThumb { get; set; }
    public string? DatabaseName { get; set; }
}

internal sealed class GetCompanyInfoQueryHandler(
    IUnitOfWorkContext unitOfWorkContext) : IRequestHandler<GetCompanyInfoQuery, BaseCommandResponse<CompanyInfoDto>>
{
    public async Task<BaseCommandResponse<CompanyInfoDto>> Handle(GetCompanyInfoQuery request, CancellationToken cancellationToken)
    {
        // Unlike the by-database query, this always goes through Create, even when DatabaseName is
        // null or empty.
        var result =
            await unitOfWorkContext.Create(request.DatabaseName, true).CompanyInfoRepository.GetAsync(request.LoadPicThumb, request.DatabaseName);

        return new BaseCommandResponse<CompanyInfoDto>
        {
            Data = result
        };
    }
}
