/*
 * Creates a menu category. The command reuses the fields of MenuCategoryParamDto. The handler
 * builds the entity from them with no code, inserts it, logs an Ins entry under the entity's code
 * and returns that code with a translated message.
 */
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
        IUnitOfWork unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        // The last constructor argument is the code. It is null here, while the update handler
        // passes the request's code to the same constructor.
        var entity = new Domain.Entities.Restaurant.MenuCategoryAggregate.MenuCategory(request.Name, request.IsActive,
            request.Summary, request.PicThumbName, null);
        await unitOfWork.MenuCategoryRepository.InsertAsync(entity);
        // The code is read only after InsertAsync completes, so the log and the response carry
        // whatever code the entity holds after the insert.
        await unitOfWork.MenuCategoryRepository.InsertLogAsync(_translate.GetValue("ایجاد دسته بندی منو جدید"), "Ins",
            entity.Code.ToString());

        return new BaseCommandResponse<short>()
        {
            Data = entity.Code,
            Message = _translate.GetValue("دسته بندی منو با موفقیت ایجاد شد")
        };
    }
}
