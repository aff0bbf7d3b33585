/*
 * Query and handler that return a page of products with their menu prices for one menu. The
 * request adds an optional menu Code to the FilterModel paging fields. The handler forwards the
 * code, filter, sort and page number to the menu repository of the current unit of work and wraps
 * the result set in a BaseCommandResponse.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Menu;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Menu.Queries
{
    public class GetFilteredMenuProduct : FilterModel, IRequest<BaseCommandResponse<ResultSet<MenuProductPriceDto>>>
    {
        #region #Prop
        /// <summary>
        /// Nullable, and a null code is passed to the repository as it is, with no check in the
        /// handler.
        /// </summary>
        public short? Code { get; set; }
        #endregion
    }

    internal sealed class GetFilteredMenuProductHandler : IRequestHandler<GetFilteredMenuProduct, BaseCommandResponse<ResultSet<MenuProductPriceDto>>>
    {
        #region Private Fields

        private readonly IUnitOfWorkContext _unitOfWorkContext;

        #endregion

        #region Constructors

        public GetFilteredMenuProductHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
        }

        #endregion

        #region Public Methods

        public async Task<BaseCommandResponse<ResultSet<MenuProductPriceDto>>> Handle(GetFilteredMenuProduct request, CancellationToken cancellationToken)
        {
            // The null-forgiving operators only silence nullable warnings, so Filter and Sort can
            // still reach the repository as null.
            ResultSet<MenuProductPriceDto> products = await _unitOfWorkContext.GetUnitOfWork().MenuRepository.GetProductByMenuAsync(request.Code, request.Filter!,
                request.Sort!, request.PageNo);

            return new BaseCommandResponse<ResultSet<MenuProductPriceDto>>
            {
                Data = products
            };
        }

        #endregion
    }
}
