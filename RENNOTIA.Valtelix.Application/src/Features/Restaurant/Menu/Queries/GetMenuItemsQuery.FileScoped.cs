/*
 * Fetches menu items matching search parameters. The query takes its Search text and SelectedCode
 * from ComboItemParamDto. The handler passes both to GetItemsAsync on the current unit of work's
 * menu repository and wraps the result set in a response.
 */
using System.Threading.Tasks;
using RENNOTIA.Valtelix.Application.DTOs;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Menu;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Menu.Queries;
/// <summary>
/// Adds no members of its own; all input comes from ComboItemParamDto.
/// </summary>
public class GetMenuItemsQuery : ComboItemParamDto, IRequest<BaseCommandResponse<ResultSet<MenuItemDto>>>
{
}
internal sealed class GetMenuItemsQueryHandler : IRequestHandler<GetMenuItemsQuery, BaseCommandResponse<ResultSet<MenuItemDto>>>
{
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        public GetMenuItemsQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
        }
        public async Task<BaseCommandResponse<ResultSet<MenuItemDto>>> Handle(GetMenuItemsQuery request, CancellationToken cancellationToken)
        {
            // Unlike GetMenuItemsWithLimitQuery, no hall code is sent from this path.
            var inventoryData = await _unitOfWorkContext.GetUnitOfWork().MenuRepository.GetItemsAsync(request.Search, request.SelectedCode);
            return new BaseCommandResponse<ResultSet<MenuItemDto>>()
            {
                Data = inventoryData
            };
        }
}
