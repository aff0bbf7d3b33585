/*
 * Returns code/name items for service locations. The handler passes the search text and the
 * selected code to GetItemsAsync and wraps the result set as response data.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Salary.ServiceLocation.Queries;
internal sealed partial class GetServiceLocationItemsQueryHandler : IRequestHandler<GetServiceLocationItemsQuery, BaseCommandResponse<ResultSet<CodeNameModel>>>
{
    #region Constructors & Headers
    #endregion
    #region BaseQuery
    public async Task<BaseCommandResponse<ResultSet<CodeNameModel>>> Handle(GetServiceLocationItemsQuery request, CancellationToken cancellationToken)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();
        // Both values are passed as received, so empty or null search text is handled entirely by
        // the repository.
        var itemRespons = await unitOfWork.ServiceLocationRepository.GetItemsAsync(request.Search, request.SelectedCode);
        return new BaseCommandResponse<ResultSet<CodeNameModel>>
        {
            Data = itemRespons
        };
    }
    #endregion
}
