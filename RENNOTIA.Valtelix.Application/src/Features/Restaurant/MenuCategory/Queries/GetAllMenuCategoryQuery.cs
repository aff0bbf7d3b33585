/*
 * Returns one page of menu category headers. The Filter, Sort and PageNo values inherited from
 * FilterModel go straight to the repository, and its ResultSet is wrapped in the response without
 * further processing.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.MenuCategory;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.MenuCategory.Queries
{
    public class GetAllMenuCategoryQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<MenuCategoryHeaderDto>?>>
    {
    }

    internal sealed class GetAllMenuCategoryQueryHandler : IRequestHandler<GetAllMenuCategoryQuery, BaseCommandResponse<ResultSet<MenuCategoryHeaderDto>?>>
    {
        private readonly IUnitOfWorkContext unitOfWorkContext;
        public GetAllMenuCategoryQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            this.unitOfWorkContext = unitOfWorkContext;
        }

        public async Task<BaseCommandResponse<ResultSet<MenuCategoryHeaderDto>?>> Handle(GetAllMenuCategoryQuery request, CancellationToken cancellationToken)
        {
            // Filtering, sorting and paging all happen in the repository; this handler adds no
            // step of its own.
            var entities = await unitOfWorkContext.GetUnitOfWork().MenuCategoryRepository.GetAllAsync(request.Filter, request.Sort, request.PageNo);
            return new BaseCommandResponse<ResultSet<MenuCategoryHeaderDto>?> { Data = entities };
        }
    }

}
