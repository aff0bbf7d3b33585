/*
 * Cached query and handler that read the categories of one menu from the current unit of work. The
 * request holds only the menu Code, and the handler passes it to the menu repository and returns
 * the categories in a BaseCommandResponse. It is the database-named variant's path when no
 * DatabaseName is given.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Attribute;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Menu;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Menu.Queries
{
    [Cached(3600)]
    public class GetMenuMenuCategoriesQuery : IRequest<BaseCommandResponse<IEnumerable<MenuMenuCategoryDto>>>
    {
        /// <summary>
        /// Non-nullable short, so a request that never sets Code reaches the repository with 0.
        /// </summary>
        public short Code { get; set; }
    }

    internal sealed class GetMenuMenuCategoriesQueryHandler : IRequestHandler<GetMenuMenuCategoriesQuery, BaseCommandResponse<IEnumerable<MenuMenuCategoryDto>>>
    {
        #region Private Fields

        private readonly IUnitOfWorkContext _unitOfWorkContext;

        #endregion

        #region Constructors

        public GetMenuMenuCategoriesQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
        }

        #endregion

        #region Public Methods

        public async Task<BaseCommandResponse<IEnumerable<MenuMenuCategoryDto>>> Handle(GetMenuMenuCategoriesQuery request, CancellationToken cancellationToken)
        {
            IEnumerable<MenuMenuCategoryDto> categories = await _unitOfWorkContext.GetUnitOfWork().MenuRepository.GetCategoriesAsync(request.Code);

            return new BaseCommandResponse<IEnumerable<MenuMenuCategoryDto>>
            {
                Data = categories
            };
        }

        #endregion
    }
}
