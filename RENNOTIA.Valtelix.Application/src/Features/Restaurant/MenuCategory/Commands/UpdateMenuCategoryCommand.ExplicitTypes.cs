/*
 * Updates a menu category. The command adds a Code to the fields of MenuCategoryParamDto. The
 * handler rebuilds the whole entity from the request, sends it to the repository, logs an Edit
 * entry under that code and returns true with a translated message.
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

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.MenuCategory.Commands;

[CacheInvalidate("MenuRelated")]
public class UpdateMenuCategoryCommand : MenuCategoryParamDto, IRequest<BaseCommandResponse<bool>>
{
    /// <summary>
    /// This code is what the update handler gives the entity constructor; the create handler passes
    /// null in the same place.
    /// </summary>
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
        IUnitOfWork unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        // The entity is built from request values alone, with no prior load. Every field given to
        // the constructor takes the request's value, including empty or default ones.
        var entity = new Domain.Entities.Restaurant.MenuCategoryAggregate.MenuCategory(request.Name, request.IsActive,
            request.Summary, request.PicThumbName, request.Code);
        await unitOfWork.MenuCategoryRepository.UpdateAsync(entity);
        await unitOfWork.MenuCategoryRepository.InsertLogAsync(_translate.GetValue("ویرایش دسته بندی منو"), "Edit",
            entity.Code.ToString());

        return new BaseCommandResponse<bool>()
        {
            Data = true,
            Message = _translate.GetValue("دسته بندی منو با موفقیت ویرایش شد")
        };
    }
}
