/*
 * Loads one menu category, optionally priced for a given menu. When MenuCode is set, the handler
 * first reads that menu and takes its PriceListTypeCode; otherwise the price list type stays null.
 * The category code and that price list type then go to the category repository's GetAsync.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.MenuCategory;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.MenuCategory.Queries;

public class GetMenuCategoryQuery : IRequest<BaseCommandResponse<MenuCategoryDto>>
{
    public short Code { get; set; }
    public short? MenuCode { get; set; }
}

internal sealed class GetMenuCategoryQueryHandler : IRequestHandler<GetMenuCategoryQuery, BaseCommandResponse<MenuCategoryDto>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    public GetMenuCategoryQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<MenuCategoryDto>> Handle(GetMenuCategoryQuery request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        short? priceListTypeCode = null;

        // For example, a MenuCode of 3 reads menu 3 and uses its PriceListTypeCode, while a null
        // MenuCode skips the menu lookup entirely.
        if (request.MenuCode != null)
        {
            var menu = await unitOfWork.MenuRepository.GetAsync(request.MenuCode.Value);
            priceListTypeCode = menu.PriceListTypeCode;
        }

        var result = await unitOfWork.MenuCategoryRepository.GetAsync(request.Code, priceListTypeCode);
        return new() { Data = result };
    }
}
