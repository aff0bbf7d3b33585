/*
 * Replaces the product list of a menu category. The handler deletes the category's existing
 * product links and inserts one link per requested product, in the given order. It then writes an
 * Edit log entry and returns true with a translated message.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using FluentValidation;
using MediatR;
using RENNOTIA.Valtelix.Application.Attribute;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.MenuCategory;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Restaurant.MenuCategoryAggregate;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.MenuCategory.Commands;

[CacheInvalidate("MenuRelated")]
public class AddProductToMenuCategoryCommand : IRequest<BaseCommandResponse<bool>>
{
    public IEnumerable<MenuCategoryProductParamDto> Products { get; set; }
    public short Code { get; set; }
}

internal sealed class AddProductToMenuCategoryCommandHandler : IRequestHandler<AddProductToMenuCategoryCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;

    public AddProductToMenuCategoryCommandHandler(IUnitOfWorkContext unitOfWorkContext , ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }

    public async Task<BaseCommandResponse<bool>> Handle(AddProductToMenuCategoryCommand request, CancellationToken cancellationToken)
    {
        IUnitOfWork unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        // Deleting first makes the request a full replacement rather than an addition. An empty
        // Products list still runs the delete, and then no products are inserted back.
        await unitOfWork.MenuCategoryRepository.DeleteProductAsync(request.Code, null);
        // Row numbers start at 0 and follow the order of Products: three products get rows 0, 1
        // and 2, and each product's colour is stored with its row.
        var rowId = 0;
        // Products must not be null, because the loop enumerates it directly.
        foreach (var item in request.Products)
        {
            var menuCategoryProduct = new MenuCategory_Product(request.Code, item.Code, item.Color, rowId++);
            await unitOfWork.MenuCategoryRepository.InsertProductAsync(menuCategoryProduct);
        }

        await unitOfWork.MenuCategoryRepository.InsertLogAsync(_translate.GetValue("تخصیص کالا به دسته بندی منو"), "Edit",
            request.Code.ToString());

        return new BaseCommandResponse<bool>()
        {
            Data = true,
            Message = _translate.GetValue("تخصیص کالا به دسته بندی منو با موفقیت انجام شد")
        };
    }
}
