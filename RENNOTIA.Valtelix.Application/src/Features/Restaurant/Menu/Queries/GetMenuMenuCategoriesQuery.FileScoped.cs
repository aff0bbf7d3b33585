/*
 * Reads the categories of one menu from the current unit of work. The query holds a short Code,
 * and the handler passes it to GetCategoriesAsync and wraps the sequence in a response. It matches
 * GetMenuMenuCategoriesByDataBaseQuery without the database choice, and likewise carries
 * Cached(3600).
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Menu;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.Attribute;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Menu.Queries;

[Cached(3600)]
public class GetMenuMenuCategoriesQuery : IRequest<BaseCommandResponse<IEnumerable<MenuMenuCategoryDto>>>
{
    /// <summary>
    /// Not nullable, so an unset code reaches the repository as 0.
    /// </summary>
    public short Code { get; set; }
}

internal sealed class GetMenuMenuCategoriesQueryHandler : IRequestHandler<GetMenuMenuCategoriesQuery, BaseCommandResponse<IEnumerable<MenuMenuCategoryDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetMenuMenuCategoriesQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<IEnumerable<MenuMenuCategoryDto>>> Handle(
        GetMenuMenuCategoriesQuery request, CancellationToken cancellationToken)
    {
        var categories = await _unitOfWorkContext.GetUnitOfWork().MenuRepository.GetCategoriesAsync(request.Code);
        return new BaseCommandResponse<IEnumerable<MenuMenuCategoryDto>>()
        {
            Data = categories
        };
    }
}
