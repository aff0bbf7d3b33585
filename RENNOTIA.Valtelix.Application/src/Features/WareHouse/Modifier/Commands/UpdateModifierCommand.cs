/*
 * Updates a modifier by rebuilding the whole ModifierHeader aggregate from the request, keyed by
 * the request's Code, and passing it to the repository's UpdateAsync. Each request detail is added
 * with its own Code, so the repository receives the full set of details, not individual changes.
 * The reply is true with a translated message.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.Modifier;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Store.ModifierAggregate;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.Modifier.Commands;

public class UpdateModifierCommand : ModifierParamDto, IRequest<BaseCommandResponse<bool>>
{
    public required short Code { set; get; }
}

internal sealed class UpdateModifierCommandHandler : IRequestHandler<UpdateModifierCommand, BaseCommandResponse<bool>>
{
    private IUnitOfWorkContext _unitOfWorkContext;
    private ITranslate _translate;

    public UpdateModifierCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }

    public async Task<BaseCommandResponse<bool>> Handle(UpdateModifierCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        // The entity is constructed fresh instead of loaded, so every header field comes from the
        // request as sent.
        var entity = new ModifierHeader(request.Name, request.IsAutoOpening, request.IsMultipleSelectable, request.Summary, request.MinSelectCount, request.MaxSelectCount, request.Code);
        foreach (var parentDto in request.Details)
            entity.AddDetail(parentDto.Name, parentDto.Price, parentDto.IsDefault, parentDto.Summary, parentDto.IsActive, parentDto.Code);

        await unitOfWork.ModifierRepository.UpdateAsync(entity);

        return new BaseCommandResponse<bool>
        {
            Data = true,
            Message = _translate.GetValue("سفارشی ساز با موفقیت ویرایش شد")
        };
    }
}
