/*
 * Supplies menu category code–name pairs for selection lists. The Search text and SelectedCode
 * inherited from ComboItemParamDto go directly to the repository, and its ResultSet is returned as
 * the response data.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.MenuCategory.Queries
{
    public class GetMenuCategoryItemsQuery : ComboItemParamDto, IRequest<BaseCommandResponse<ResultSet<ShortCodeNameDto>?>>
    {
    }

    internal sealed class GetMenuCategoryItemsQueryHandler : IRequestHandler<GetMenuCategoryItemsQuery, BaseCommandResponse<ResultSet<ShortCodeNameDto>?>>
    {
        private readonly IUnitOfWorkContext unitOfWorkContext;
        public GetMenuCategoryItemsQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            this.unitOfWorkContext = unitOfWorkContext;
        }

        public async Task<BaseCommandResponse<ResultSet<ShortCodeNameDto>?>> Handle(GetMenuCategoryItemsQuery request, CancellationToken cancellationToken)
        {
            // Both values are forwarded as given, so how an empty search or an absent selection is
            // treated depends entirely on the repository.
            var entities = await unitOfWorkContext.GetUnitOfWork().MenuCategoryRepository.GetItemsAsync(request.Search, request.SelectedCode);
            return new BaseCommandResponse<ResultSet<ShortCodeNameDto>?> { Data = entities };
        }
    }
}
