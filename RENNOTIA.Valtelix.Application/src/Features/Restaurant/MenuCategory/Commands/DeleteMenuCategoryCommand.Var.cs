/*
 * Deletes a menu category by its code. The handler calls DeleteAsync on the menu category
 * repository, writes a Del log entry carrying the code as text, and returns true with a translated
 * message. The CacheInvalidate attribute names the MenuRelated cache group.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Attribute;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.MenuCategory.Commands;

[CacheInvalidate("MenuRelated")]
public class DeleteMenuCategoryCommand : IRequest<BaseCommandResponse<bool>>
{
    public short Code { get; set; }
}

internal sealed class DeleteMenuCategoryCommandHandler : IRequestHandler<DeleteMenuCategoryCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;
    public DeleteMenuCategoryCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }
    public async Task<BaseCommandResponse<bool>> Handle(DeleteMenuCategoryCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        // The delete runs before the log insert, so a delete that throws leaves no log entry
        // behind.
        await unitOfWork.MenuCategoryRepository.DeleteAsync(request.Code);
        await unitOfWork.MenuCategoryRepository.InsertLogAsync(_translate.GetValue("حذف دسته بندی منو"), "Del", request.Code.ToString());
        return new BaseCommandResponse<bool>() { Data = true, Message = _translate.GetValue("دسته بندی منو با موفقیت ویرایش شد") };
    }
}
