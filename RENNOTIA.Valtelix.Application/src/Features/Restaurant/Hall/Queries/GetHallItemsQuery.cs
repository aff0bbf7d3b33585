/*
 * Fills a code/name list of halls. The query takes its search text and selected code from
 * ComboItemParamDto and adds nothing of its own. The handler forwards both values to the hall
 * repository and wraps the result set in a response.
 */
using System.Threading;
using System.Threading.Tasks;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Hall.Queries;

public class GetHallItemsQuery : ComboItemParamDto, IRequest<BaseCommandResponse<ResultSet<CodeNameModel>>>
{
}

internal sealed class GetHallItemsQueryHandler : IRequestHandler<GetHallItemsQuery, BaseCommandResponse<ResultSet<CodeNameModel>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetHallItemsQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<ResultSet<CodeNameModel>>> Handle(GetHallItemsQuery request, CancellationToken cancellationToken)
    {
        // Only Search and SelectedCode are read from the request; no other inherited member is
        // passed on.
        var result = await _unitOfWorkContext.GetUnitOfWork().HallRepository.GetItemsAsync(request.Search, request.SelectedCode);

        return new BaseCommandResponse<ResultSet<CodeNameModel>>()
        {
            Data = result
        };
    }
}
