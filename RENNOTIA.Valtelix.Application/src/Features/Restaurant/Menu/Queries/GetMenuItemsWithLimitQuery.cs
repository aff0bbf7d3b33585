/*
 * Query and handler that return menu items like the plain item query, narrowed by an optional
 * HallCode. The request adds that code to the inherited Search and SelectedCode parameters. The
 * handler passes all three to the hall-based item lookup of the menu repository on the current
 * unit of work and wraps the result set in a BaseCommandResponse.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Menu;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Menu.Queries
{
    public class GetMenuItemsWithLimitQuery : ComboItemParamDto, IRequest<BaseCommandResponse<ResultSet<MenuItemDto>>>
    {
        /// <summary>
        /// Nullable, and a null hall code is forwarded as it is, leaving the repository to decide
        /// how to treat a missing hall.
        /// </summary>
        public int? HallCode { get; set; }
    }

    internal sealed class GetMenuItemsWithLimitQueryHandler : IRequestHandler<GetMenuItemsWithLimitQuery, BaseCommandResponse<ResultSet<MenuItemDto>>>
    {
        #region Private Fields

        private readonly IUnitOfWorkContext _unitOfWorkContext;

        #endregion

        #region Constructors

        public GetMenuItemsWithLimitQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
        }

        #endregion

        #region Public Methods

        public async Task<BaseCommandResponse<ResultSet<MenuItemDto>>> Handle(GetMenuItemsWithLimitQuery request,
            CancellationToken cancellationToken)
        {

            IUnitOfWork unitOfWork = _unitOfWorkContext.GetUnitOfWork();
            ResultSet<MenuItemDto> menuItems = await unitOfWork.MenuRepository.GetItemsBySaloonAsync(request.Search, request.SelectedCode, request.HallCode);

            return new BaseCommandResponse<ResultSet<MenuItemDto>> { 
            Data = menuItems
            };
        }

        #endregion
    }
}
