using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.MenuCategory.Queries;

internal sealed partial class GetMenuCategoryItemsQueryHandler : IRequestHandler<GetMenuCategoryItemsQuery, BaseCommandResponse<ResultSet<ShortCodeNameDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
}
