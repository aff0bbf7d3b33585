/*
 * Looks up one service location by code through the repository of a newly obtained unit of work,
 * and returns the DTO as response data.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Salary.ServiceLocation;
using RENNOTIA.Valtelix.Application.Responses;
namespace RENNOTIA.Valtelix.Application.Features.Salary.ServiceLocation.Queries;
internal sealed partial class GetServiceLocationQueryHandler : IRequestHandler<GetServiceLocationQuery, BaseCommandResponse<ServiceLocationDto>>
{
    #region Constructors & Headers
    #endregion
    #region BaseQuery
    public async Task<BaseCommandResponse<ServiceLocationDto>> Handle(GetServiceLocationQuery request, CancellationToken cancellationToken)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();
        // Nothing here handles a missing record, so whatever GetAsync returns for an unknown code,
        // null included, becomes Data.
        var serviceLocation = await unitOfWork.ServiceLocationRepository.GetAsync(request.Code);
        return new BaseCommandResponse<ServiceLocationDto>
        {
            Data=serviceLocation
        };
    }
    #endregion
}
