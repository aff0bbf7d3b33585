/*
 * Replaces the whole product list of a menu category. The handler first deletes every product link
 * of the category through DeleteProductAsync. It then inserts one MenuCategory_Product per
 * incoming item in list order, logs an Edit entry keyed by the category code, and returns true
 * with a translated success message. The CacheInvalidate attribute names the MenuRelated cache
 * group.
 */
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
    public AddProductToMenuCategoryCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }

    public async Task<BaseCommandResponse<bool>> Handle(AddProductToMenuCategoryCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        await unitOfWork.MenuCategoryRepository.DeleteProductAsync(request.Code);

        // rowId records each product's position in the request. The post-increment passes the
        // current value before adding one, so the first item gets 0, the second 1, and so on.
        int rowId = 0;
        foreach (var item in request.Products)
        {
            var entity = new MenuCategory_Product(request.Code, item.Code, item.Color, rowId++);
            await unitOfWork.MenuCategoryRepository.InsertProductAsync(entity);
        }

        await unitOfWork.MenuCategoryRepository.InsertLogAsync(_translate.GetValue("تخصیص کالا به دسته بندی منو"), "Edit", request.Code.ToString());

        return new BaseCommandResponse<bool>() { Data = true, Message = _translate.GetValue("تخصیص کالا به دسته بندی منو با موفقیت انجام شد") };
    }
}
