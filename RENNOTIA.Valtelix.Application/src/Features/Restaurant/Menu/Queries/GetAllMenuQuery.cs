/*
 * MediatR query and handler that return one page of menu headers. The query inherits filter, sort
 * and page number from FilterModel. The handler takes the current unit of work from the injected
 * context, asks its menu repository for the matching page, and wraps the result set in a
 * BaseCommandResponse without changing it.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Menu;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Menu.Queries
{
    public class GetAllMenuQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<MenuHeaderDto>>>
    {
    }

    internal sealed class GetAllMenuQueryHandler : IRequestHandler<GetAllMenuQuery, BaseCommandResponse<ResultSet<MenuHeaderDto>>>
    {
        #region Private Fields

        private readonly IUnitOfWorkContext _unitOfWorkContext;

        #endregion

        #region Constructors

        public GetAllMenuQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
        }

        #endregion

        #region Public Methods

        public async Task<BaseCommandResponse<ResultSet<MenuHeaderDto>>> Handle(GetAllMenuQuery request, CancellationToken cancellationToken)
        {
            IUnitOfWork unitOfWork = _unitOfWorkContext.GetUnitOfWork();

            // Filter, Sort and PageNo are forwarded unchanged, so what a null filter or page
            // number means is decided by the repository.
            ResultSet<MenuHeaderDto> menus = await unitOfWork.MenuRepository.GetAllAsync(request.Filter, request.Sort, request.PageNo);

            return new BaseCommandResponse<ResultSet<MenuHeaderDto>>
            {
                Data = menus
            };
        }

        #endregion
    }
}
