/*
 * Follows the same flow as GetMenuItemsQuery, but the query adds a nullable HallCode. The handler
 * calls GetItemsBySaloonAsync with the search text, selected code and hall code, and returns the
 * item result set in a response.
 */
using System.Threading.Tasks;
using RENNOTIA.Valtelix.Application.DTOs;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Menu;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Menu.Queries;
public class GetMenuItemsWithLimitQuery : ComboItemParamDto, IRequest<BaseCommandResponse<ResultSet<MenuItemDto>>>
{
    /// <summary>
    /// Nullable; passed unchanged as the third argument, so a request without a hall sends null.
    /// </summary>
    public int? HallCode { get; set; }
}
internal sealed class GetMenuItemsWithLimitQueryHandler : IRequestHandler<GetMenuItemsWithLimitQuery, BaseCommandResponse<ResultSet<MenuItemDto>>>
{
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        public GetMenuItemsWithLimitQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
        }
        public async Task<BaseCommandResponse<ResultSet<MenuItemDto>>> Handle(GetMenuItemsWithLimitQuery request, CancellationToken cancellationToken)
        {
            // Argument order is search, selected code, then hall code.
            var inventoryData = await _unitOfWorkContext.GetUnitOfWork().MenuRepository.GetItemsBySaloonAsync(request.Search, request.SelectedCode,request.HallCode);
            return new BaseCommandResponse<ResultSet<MenuItemDto>>()
            {
                Data = inventoryData
            };
        }
}
