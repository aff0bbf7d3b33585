/*
 * Loads one menu category, optionally in the context of a menu. When a menu code is given, the
 * handler first reads that menu to get its price list type. It then asks the category repository
 * for the category together with that price list type.
 */
using System.Threading;
using System.Threading.Tasks;
using FluentValidation;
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
        IUnitOfWork unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        // This stays null unless a menu is read, so a plain category lookup passes no price list
        // type.
        short? priceListTypeCode = null;

        if (request.MenuCode != null)       //in this condition we call from menu not menu categories
        {
            // For example, MenuCode 5 on a menu whose PriceListTypeCode is 2 leads to
            // GetAsync(Code, 2). The cast runs only when MenuCode has a value.
            var menu = await unitOfWork.MenuRepository.GetAsync((short)request.MenuCode);
            priceListTypeCode = menu.PriceListTypeCode;
        }

        var result = await unitOfWork.MenuCategoryRepository.GetAsync(request.Code, request.MenuCode is null ? null : priceListTypeCode);

        return new BaseCommandResponse<MenuCategoryDto>()
        {
            Data = result
        };
    }
}
