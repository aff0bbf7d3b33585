/*
 * Answers a paged workshop list query by passing the request's filter, sort and page number
 * straight to the repository, then wraps the returned result set as the response data.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Salary.Workshop;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Salary.Workshop.Queries;

internal sealed partial class GetAllWorkshopQueryHandler : IRequestHandler<GetAllWorkshopQuery,
    BaseCommandResponse<ResultSet<WorkshopDto>>>
{

    public async Task<BaseCommandResponse<ResultSet<WorkshopDto>>> Handle(GetAllWorkshopQuery request,
        CancellationToken cancellationToken)
    {
        var result = await unitOfWorkContext
            .GetUnitOfWork()
            .WorkshopRepository
            .GetAllAsync(request.Filter, request.Sort, request.PageNo);

        // Only Data is set here, and no message is added.
        return new BaseCommandResponse<ResultSet<WorkshopDto>> { Data = result };
    }
}
