/*
 * Answers a workshop item lookup by passing the search value and the selected code to the
 * repository, then returns its code-and-name result set as the response data.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Salary.Workshop.Queries;

internal sealed partial class GetWorkshopItemsQueryHandler : IRequestHandler<GetWorkshopItemsQuery,
    BaseCommandResponse<ResultSet<CodeNameModel>>>
{

    public async Task<BaseCommandResponse<ResultSet<CodeNameModel>>> Handle(GetWorkshopItemsQuery request, CancellationToken cancellationToken)
    {
        // Both values are forwarded unchanged to GetItemsAsync, which decides how they shape the
        // returned set.
        var result = await unitOfWorkContext
            .GetUnitOfWork()
            .WorkshopRepository
            .GetItemsAsync(request.Search, request.SelectedCode);

        return new BaseCommandResponse<ResultSet<CodeNameModel>> { Data = result };
    }
}
