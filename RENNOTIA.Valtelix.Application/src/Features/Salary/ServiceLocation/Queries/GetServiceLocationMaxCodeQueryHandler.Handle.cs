/*
 * Reads the largest service-location code from the repository and returns it as integer response
 * data, with no message.
 */
using AutoMapper;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Salary.ServiceLocation.Queries;
internal sealed partial class GetServiceLocationMaxCodeQueryHandler : IRequestHandler<GetServiceLocationMaxCodeQuery, BaseCommandResponse<int>>
{
    #region Constructors & Headers
    #endregion
    #region BaseQuery
    public async Task<BaseCommandResponse<int>> Handle(GetServiceLocationMaxCodeQuery request, CancellationToken cancellationToken)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();
        // Whatever GetMaxCodeAsync reports, including its result for an empty table, is returned
        // with no adjustment here.
        var maxCode = await unitOfWork.ServiceLocationRepository.GetMaxCodeAsync();
        return new BaseCommandResponse<int>

        {
            Data = maxCode
        };
    }
    #endregion
}
