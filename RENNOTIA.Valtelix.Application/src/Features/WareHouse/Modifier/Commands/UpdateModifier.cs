/*
 * Updates a modifier and its details. The command is ModifierParamDto plus the modifier's Code.
 * The handler rebuilds the whole ModifierHeader aggregate from the request instead of loading the
 * stored one, then passes it to UpdateAsync.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.Modifier;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.Modifier.Commands;

public class UpdateModifierCommand : ModifierParamDto, IRequest<BaseCommandResponse<bool>>
{
    public short Code { get; set; }

}

internal sealed class UpdateModifierCommandHandler : IRequestHandler<UpdateModifierCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;

    public UpdateModifierCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }

    public async Task<BaseCommandResponse<bool>> Handle(UpdateModifierCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        // This is the constructor used for creation with Code appended, so every header field
        // comes from the request. A field the caller leaves unset arrives here as its default, not
        // as the stored value.
        var entity = new Domain.Entities.Store.ModifierAggregate.ModifierHeader(request.Name, request.IsAutoOpening, request.IsMultipleSelectable, request.Summary, request.MinSelectCount, request.MaxSelectCount, request.Code);

        foreach (var d in request.Details)
        {
            // Unlike creation, each detail carries its Code from the request into the aggregate.
            entity.AddDetail(d.Name, d.Price, d.IsDefault, d.Summary, d.Code);
        }

        await unitOfWork.ModifierRepository.UpdateAsync(entity);

        return new BaseCommandResponse<bool>
        {
            Data = true,
            Message = _translate.GetValue("سفارشی ساز با موفقیت ویرایش شد")
        };
    }
}
