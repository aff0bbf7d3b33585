/*
 * Cached query and handler that read the categories of a menu, optionally from a named database.
 * When DatabaseName is not empty, the handler creates a unit of work for that database; otherwise
 * it uses the current one. It then asks that unit of work's menu repository for the categories of
 * Code and wraps them in a BaseCommandResponse.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Attribute;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Menu;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Menu.Queries;

[Cached(3600)]
public class GetMenuMenuCategoriesByDataBaseQuery : IRequest<BaseCommandResponse<IEnumerable<MenuMenuCategoryDto>>>
{
    public short Code { get; set; }
    public string DatabaseName { get; set; }
}

internal sealed class GetMenuMenuCategoriesByDataBaseQueryHandler : IRequestHandler<GetMenuMenuCategoriesByDataBaseQuery, BaseCommandResponse<IEnumerable<MenuMenuCategoryDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetMenuMenuCategoriesByDataBaseQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<IEnumerable<MenuMenuCategoryDto>>> Handle(
        GetMenuMenuCategoriesByDataBaseQuery request, CancellationToken cancellationToken)
    {
        // Only a non-empty name switches databases, so an empty DatabaseName gives the same result
        // as the query without a database name.
        var unitOfWork = request.DatabaseName.IsNotEmpty()
            ? _unitOfWorkContext.Create(request.DatabaseName, true)
            : _unitOfWorkContext.GetUnitOfWork();

        var lists = await unitOfWork.MenuRepository.GetCategoriesAsync(request.Code);
        return new BaseCommandResponse<IEnumerable<MenuMenuCategoryDto>> { Data = lists };
    }
}
