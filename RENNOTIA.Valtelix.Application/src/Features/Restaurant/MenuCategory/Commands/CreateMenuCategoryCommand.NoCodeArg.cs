/*
 * Creates a menu category. The command takes all its fields from MenuCategoryParamDto and adds
 * none. The handler builds a MenuCategory from the name, active flag, summary and thumbnail name,
 * with no code, and inserts it. It then logs an Ins entry and returns entity.Code as Data with a
 * translated message.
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
public class CreateMenuCategoryCommand : MenuCategoryParamDto, IRequest<BaseCommandResponse<short>>
{

}

internal sealed class CreateMenuCategoryCommandHandler : IRequestHandler<CreateMenuCategoryCommand, BaseCommandResponse<short>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;
    public CreateMenuCategoryCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }

    public async Task<BaseCommandResponse<short>> Handle(CreateMenuCategoryCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        var entity = new Domain.Entities.Restaurant.MenuCategoryAggregate.MenuCategory(request.Name, request.IsActive, request.Summary, request.PicThumbName);
        // The log entry and the returned Data both read entity.Code after InsertAsync. The
        // constructor is given no code, so both rely on the code the entity holds once the insert
        // has run.
        await unitOfWork.MenuCategoryRepository.InsertAsync(entity);
        await unitOfWork.MenuCategoryRepository.InsertLogAsync(_translate.GetValue("ایجاد دسته بندی منو جدید"), "Ins", entity.Code.ToString());
        return new BaseCommandResponse<short>() { Data = entity.Code, Message = _translate.GetValue("دسته بندی منو با موفقیت ایجاد شد") };
    }
}
