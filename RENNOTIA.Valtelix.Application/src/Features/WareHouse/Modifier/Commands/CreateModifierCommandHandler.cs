/*
 * Handles CreateModifierCommand by building a new ModifierHeader aggregate from the request. One
 * detail is added per request detail, in the order given. The aggregate is then inserted through
 * the modifier repository. The reply carries the entity's Code, read after insertion, and a
 * translated success message.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.Modifier;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Store.ModifierAggregate;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.Modifier.Commands;

internal sealed class CreateModifierCommandHandler : IRequestHandler<CreateModifierCommand, BaseCommandResponse<short>>
{
    private IUnitOfWorkContext _unitOfWorkContext;
    private ITranslate _translate;

    public CreateModifierCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }

    public async Task<BaseCommandResponse<short>> Handle(CreateModifierCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        var entity = new ModifierHeader(request.Name, request.IsAutoOpening, request.IsMultipleSelectable, request.Summary, request.MinSelectCount, request.MaxSelectCount);
        foreach (var parentDto in request.Details)
            entity.AddDetail(parentDto.Name, parentDto.Price, parentDto.IsDefault, parentDto.Summary, parentDto.IsActive);

        await unitOfWork.ModifierRepository.InsertAsync(entity);

        // Code is read only after InsertAsync completes. So any value the insert sets on the
        // entity is the one returned.
        return new BaseCommandResponse<short>
        {
            Data = entity.Code,
            Message = _translate.GetValue("سفارشی ساز با موفقیت ثبت شد")
        };
    }
}
