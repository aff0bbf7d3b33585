/*
 * Supplies menu categories as short code and name pairs. The query takes Search and SelectedCode
 * from ComboItemParamDto, and the handler hands both to GetItemsAsync. The returned result set
 * goes back unchanged inside the response.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.MenuCategory.Queries;

public class GetMenuCategoryItemsQuery : ComboItemParamDto, IRequest<BaseCommandResponse<ResultSet<ShortCodeNameDto>>>
{

}

internal sealed class GetMenuCategoryItemsQueryHandler : IRequestHandler<GetMenuCategoryItemsQuery, BaseCommandResponse<ResultSet<ShortCodeNameDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    public GetMenuCategoryItemsQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<ResultSet<ShortCodeNameDto>>> Handle(GetMenuCategoryItemsQuery request, CancellationToken cancellationToken)
    {
        // Neither value is checked here, so an empty search or an absent selected code reaches the
        // repository exactly as given.
        var result = await _unitOfWorkContext.GetUnitOfWork().MenuCategoryRepository.GetItemsAsync(request.Search, request.SelectedCode);
        return new BaseCommandResponse<ResultSet<ShortCodeNameDto>>() { Data = result };
    }
}
