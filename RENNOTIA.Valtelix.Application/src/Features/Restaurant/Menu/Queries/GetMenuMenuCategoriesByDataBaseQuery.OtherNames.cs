/*
 * Reads the categories of a menu, optionally from a named database. The query carries a menu Code
 * and a DatabaseName. The handler picks a unit of work by that name before calling
 * GetCategoriesAsync and wrapping the sequence in a response. The query class carries a Cached
 * attribute with the argument 3600.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Menu;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.Attribute;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Menu.Queries;

[Cached(3600)]
public class GetMenuMenuCategoriesByDataBaseQuery : IRequest<BaseCommandResponse<IEnumerable<MenuMenuCategoryDto>>>
{
    public short Code { get; set; }
    /// <summary>
    /// When it is empty, the handler uses the current unit of work instead of creating one.
    /// </summary>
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
        // A non-empty name makes Create return a unit of work for that database, passing true as a
        // second argument. Otherwise the one from GetUnitOfWork is used. Both expose
        // MenuRepository, so the following call is the same either way.
        var unitOfWork = request.DatabaseName.IsNotEmpty() ? _unitOfWorkContext.Create(request.DatabaseName,true) : _unitOfWorkContext.GetUnitOfWork() ;
        var categories = await unitOfWork.MenuRepository.GetCategoriesAsync(request.Code);
        return new BaseCommandResponse<IEnumerable<MenuMenuCategoryDto>>()
        {
            Data = categories
        };
    }
}
