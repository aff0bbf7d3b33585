/*
 * Serves the service-location list by passing the request's filter, sort and page number to the
 * repository's GetAllAsync. The result set comes back unchanged as response data, with no message.
 */
using AutoMapper;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Salary.ServiceLocation;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
namespace RENNOTIA.Valtelix.Application.Features.Salary.ServiceLocation.Queries;
internal sealed partial class GetAllServiceLocationQueryHandler : IRequestHandler<GetAllServiceLocationQuery, BaseCommandResponse<ResultSet<ServiceLocationDto>>>
{
    #region Constructors & Headers
    #endregion
    #region BaseQuery
    public async Task<BaseCommandResponse<ResultSet<ServiceLocationDto>>> Handle(GetAllServiceLocationQuery request, CancellationToken cancellationToken)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();
        // The repository does the filtering and paging. When no filter or sort is given, the
        // inherited properties go through with whatever values FilterModel leaves them.
        var serviceLocations = await unitOfWork.ServiceLocationRepository.GetAllAsync(request.Filter, request.Sort, request.PageNo);
        return new BaseCommandResponse<ResultSet<ServiceLocationDto>>
        {
            Data=serviceLocations
        };
    }
    #endregion
}
