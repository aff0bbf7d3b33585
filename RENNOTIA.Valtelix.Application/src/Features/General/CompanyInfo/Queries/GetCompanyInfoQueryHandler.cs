/*
 * Answers a company-info query through MediatR. The handler builds a unit of work from the
 * request's database name, asks that unit of work's company-info repository for the record, and
 * returns it as Data in a command response.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.General.CompanyInfo;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.General.CompanyInfo.Queries;

/// <summary>
/// Unlike the by-database query, this always calls Create with DatabaseName, even when it is null
/// or empty.
/// </summary>
internal sealed class
    GetCompanyInfoQueryHandler : IRequestHandler<GetCompanyInfoQuery, BaseCommandResponse<CompanyInfoDto>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetCompanyInfoQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<CompanyInfoDto>> Handle(GetCompanyInfoQuery request,
        CancellationToken cancellationToken)
    {
        // The unit of work comes from Create rather than GetUnitOfWork, so the current one is not
        // used here.
        var unitOfWork = _unitOfWorkContext.Create(request.DatabaseName, true);
        // LoadPicThumb and DatabaseName are forwarded unchanged to the repository.
        var companyInfo =
            await unitOfWork.CompanyInfoRepository.GetAsync(request.LoadPicThumb, request.DatabaseName);

        // The record is not checked for null, so a missing one gives an empty Data with no error
        // set.
        return new BaseCommandResponse<CompanyInfoDto> { Data = companyInfo };
    }
}
