/*
 * Updates a menu category. The command reuses the fields of MenuCategoryParamDto and adds the Code
 * of the row to change. The handler builds a full MenuCategory from all of them and passes it to
 * UpdateAsync. It then logs an Edit entry keyed by the code and returns true with a translated
 * message.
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
public class UpdateMenuCategoryCommand : MenuCategoryParamDto, IRequest<BaseCommandResponse<bool>>
{
    public short Code { get; set; }

}

internal sealed class UpdateMenuCategoryCommandHandler : IRequestHandler<UpdateMenuCategoryCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;
    public UpdateMenuCategoryCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }

    public async Task<BaseCommandResponse<bool>> Handle(UpdateMenuCategoryCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        // Unlike the create path, this constructor call also passes the request's code as its last
        // argument. The entity is built from the request alone, with no read of the stored row
        // first.
        var entity = new Domain.Entities.Restaurant.MenuCategoryAggregate.MenuCategory(request.Name, request.IsActive, request.Summary, request.PicThumbName, request.Code);
        await unitOfWork.MenuCategoryRepository.UpdateAsync(entity);
        await unitOfWork.MenuCategoryRepository.InsertLogAsync(_translate.GetValue("ویرایش دسته بندی منو"), "Edit", entity.Code.ToString());
        return new BaseCommandResponse<bool>() { Data = true, Message = _translate.GetValue("دسته بندی منو با موفقیت ویرایش شد") };
    }
}
