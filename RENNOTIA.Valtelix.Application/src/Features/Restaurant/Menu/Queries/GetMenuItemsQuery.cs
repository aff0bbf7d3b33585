/*
 * Query and handler that return menu items matched by a search text and a selected code, both
 * inherited from ComboItemParamDto. The handler hands these two values to the item lookup of the
 * menu repository on the current unit of work and returns the result set in a BaseCommandResponse.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Menu;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Menu.Queries
{
    public class GetMenuItemsQuery : ComboItemParamDto, IRequest<BaseCommandResponse<ResultSet<MenuItemDto>>>
    {
    }

    internal sealed class GetMenuItemsQueryHandler : IRequestHandler<GetMenuItemsQuery, BaseCommandResponse<ResultSet<MenuItemDto>>>
    {
        #region Private Fields

        private readonly IUnitOfWorkContext _unitOfWorkContext;

        #endregion

        #region Constructors

        public GetMenuItemsQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
        }

        #endregion

        #region Public Methods

        public async Task<BaseCommandResponse<ResultSet<MenuItemDto>>> Handle(GetMenuItemsQuery request,
            CancellationToken cancellationToken)
        {
            IUnitOfWork unitOfWork = _unitOfWorkContext.GetUnitOfWork();

            // Only Search and SelectedCode are passed, with no paging values, so any limit on the
            // size of the result set comes from the repository.
            ResultSet<MenuItemDto> menuItems = await unitOfWork.MenuRepository.GetItemsAsync(request.Search, request.SelectedCode);

            return new BaseCommandResponse<ResultSet<MenuItemDto>>
            {
                Data = menuItems
            };
        }

        #endregion
    }
}
