/*
 * Reads the company details, optionally from a named database. The query's DatabaseName chooses
 * which unit of work is used, and it is also passed on to the repository together with the
 * LoadPicThumb flag.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.General.CompanyInfo;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.General.CompanyInfo.Queries;

internal sealed class
    GetCompanyInfoByDatabaseQueryHandler : IRequestHandler<GetCompanyInfoByDatabaseQuery,
    BaseCommandResponse<CompanyInfoDto>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetCompanyInfoByDatabaseQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<CompanyInfoDto>> Handle(GetCompanyInfoByDatabaseQuery request,
        CancellationToken cancellationToken)
    {
        // A null or empty name falls back to the current unit of work. Any other name gets a unit
        // of work from Create for that database.
        var unitOfWork = string.IsNullOrEmpty(request.DatabaseName)
            ? _unitOfWorkContext.GetUnitOfWork()
            : _unitOfWorkContext.Create(request.DatabaseName, true);
        var companyInfo =
            await unitOfWork.CompanyInfoRepository.GetAsync(request.LoadPicThumb, request.DatabaseName);

        return new BaseCommandResponse<CompanyInfoDto> { Data = companyInfo };
    }
}
