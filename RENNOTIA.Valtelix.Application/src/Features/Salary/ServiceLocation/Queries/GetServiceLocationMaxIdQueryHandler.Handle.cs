/*
 * Reads the largest service-location id through the repository of the unit of work and returns it
 * as integer response data, with no message.
 */
using AutoMapper;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
namespace RENNOTIA.Valtelix.Application.Features.Salary.ServiceLocation.Queries;
internal sealed partial class GetServiceLocationMaxIdQueryHandler : IRequestHandler<GetServiceLocationMaxIdQuery, BaseCommandResponse<int>>
{
    #region Constructors & Headers
    #endregion
    #region BaseQuery
    public async Task<BaseCommandResponse<int>> Handle(GetServiceLocationMaxIdQuery request, CancellationToken cancellationToken)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();
        // Id and code are queried separately, so this value does not depend on the one
        // GetMaxCodeAsync returns.
        var maxId = await unitOfWork.ServiceLocationRepository.GetMaxIdAsync();
        return new BaseCommandResponse<int>
        {
            Data = maxId
        };
    }
    #endregion
}
