/*
 * Query and handler that look up the menu headers linked to a set of product codes. The request
 * holds the list of codes, and the handler passes it straight to the menu repository of the
 * current unit of work. The result is an unpaged list returned inside a BaseCommandResponse.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Menu;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Menu.Queries
{
    public class GetMenuByProductsCodeQuery : IRequest<BaseCommandResponse<List<MenuHeaderDto>>>
    {
        /// <summary>
        /// Not initialised, so it stays null unless the caller sets it, and the handler forwards it
        /// without checking for null or empty.
        /// </summary>
        public List<long> ProductCodeList { get; set; }
    }

    internal sealed class GetMenuByProductsCodeQueryHandler : IRequestHandler<GetMenuByProductsCodeQuery, BaseCommandResponse<List<MenuHeaderDto>>>
    {
        #region Private Fields

        private readonly IUnitOfWorkContext _unitOfWorkContext;

        #endregion

        #region Constructors

        public GetMenuByProductsCodeQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
        }

        #endregion

        #region Public Methods

        public async Task<BaseCommandResponse<List<MenuHeaderDto>>> Handle(GetMenuByProductsCodeQuery request, CancellationToken cancellationToken)
        {
            List<MenuHeaderDto> menus = await _unitOfWorkContext.GetUnitOfWork().MenuRepository.GetByProductCodes(request.ProductCodeList);

            return new BaseCommandResponse<List<MenuHeaderDto>>
            {
                Data = menus
            };
        }

        #endregion
    }
}
