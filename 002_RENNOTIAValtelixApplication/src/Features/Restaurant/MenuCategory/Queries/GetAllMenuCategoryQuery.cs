using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.MenuCategory;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.MenuCategory.Queries;

internal sealed partial class GetAllMenuCategoryQueryHandler : IRequestHandler<GetAllMenuCategoryQuery, BaseCommandResponse<ResultSet<MenuCategoryHeaderDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
}
