/*
 * Reads the products assigned to one menu category. The handler passes the optional Code to
 * GetProductsAsync and returns the resulting sequence in Data, with no message set.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.MenuCategory;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.MenuCategory.Queries;

public class GetMenuCategoryProductsQuery : IRequest<BaseCommandResponse<IEnumerable<MenuCategoryProductDto>>>
{
    /// <summary>
    /// Code is nullable and is passed through as it is, so the repository decides what a null code
    /// returns.
    /// </summary>
    public short? Code { get; set; }
}

internal sealed class GetMenuCategoryProductsQueryHandler : IRequestHandler<GetMenuCategoryProductsQuery, BaseCommandResponse<IEnumerable<MenuCategoryProductDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    public GetMenuCategoryProductsQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<IEnumerable<MenuCategoryProductDto>>> Handle(GetMenuCategoryProductsQuery request, CancellationToken cancellationToken)
    {
        var result = await _unitOfWorkContext.GetUnitOfWork().MenuCategoryRepository.GetProductsAsync(request.Code);
        return new BaseCommandResponse<IEnumerable<MenuCategoryProductDto>>() { Data = result };
    }
}
