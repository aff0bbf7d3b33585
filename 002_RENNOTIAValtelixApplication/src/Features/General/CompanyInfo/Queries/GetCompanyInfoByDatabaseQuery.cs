using System.ComponentModel.DataAnnotations;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.General.CompanyInfo;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.General.CompanyInfo.Queries;

[Display(Name = "GetCompanyInfoByDatabase")]
public class GetCompanyInfoByDatabaseQuery : IRequest<BaseCommandResponse<CompanyInfoDto>>
{
    public bool LoadPicThumb { get; set; }
    public string? DatabaseName { get; set; }
}

internal sealed class GetCompanyInfoByDatabaseQueryHandler(
    IUnitOfWorkContext unitOfWorkContext) : IRequestHandler<GetCompanyInfoByDatabaseQuery, BaseCommandResponse<CompanyInfoDto>>
{
    public async Task<BaseCommandResponse<CompanyInfoDto>> Handle(
        GetCompanyInfoByDatabaseQuery request,
        CancellationToken cancellationToken)
    {
        // A null or empty DatabaseName uses the current unit of work. Any other name opens one for
        // that database.
        var uow = string.IsNullOrEmpty(request.DatabaseName) ? unitOfWorkContext.GetUnitOfWork() : unitOfWorkContext.Create(request.DatabaseName, true);
        // DatabaseName is passed on to the repository even when null or empty.
        var result = await uow.CompanyInfoRepository.GetAsync(request.LoadPicThumb, request.DatabaseName);

        return new BaseCommandResponse<CompanyInfoDto>
        {
            Data = result
        };
    }
}
