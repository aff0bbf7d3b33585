/*
 * Pages through menu categories. The query inherits Filter, Sort and PageNo from FilterModel. The
 * handler forwards those three values to the repository's GetAllAsync and returns the resulting
 * set of header rows in a response with only Data set.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.MenuCategory;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.MenuCategory.Queries;

public class GetAllMenuCategoryQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<MenuCategoryHeaderDto>>>
{
}

internal sealed class GetAllMenuCategoryQueryHandler : IRequestHandler<GetAllMenuCategoryQuery, BaseCommandResponse<ResultSet<MenuCategoryHeaderDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    public GetAllMenuCategoryQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<ResultSet<MenuCategoryHeaderDto>>> Handle(GetAllMenuCategoryQuery request, CancellationToken cancellationToken)
    {
        // The repository does all filtering, sorting and paging; this handler adds no defaults or
        // checks of its own.
        var result = await _unitOfWorkContext.GetUnitOfWork().MenuCategoryRepository.GetAllAsync(request.Filter, request.Sort, request.PageNo);
        return new BaseCommandResponse<ResultSet<MenuCategoryHeaderDto>>() { Data = result };
    }
}
