/*
 * Creates a modifier together with its details. The handler builds a ModifierHeader from the
 * header fields of ModifierParamDto and adds each requested detail to it. It then inserts the
 * whole aggregate in one repository call and returns the entity's code.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.Modifier;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.Modifier.Commands;

public class CreateModifierCommand : ModifierParamDto, IRequest<BaseCommandResponse<short>>
{
}

internal sealed class CreateModifierCommandHandler : IRequestHandler<CreateModifierCommand, BaseCommandResponse<short>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;

    public CreateModifierCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }

    public async Task<BaseCommandResponse<short>> Handle(CreateModifierCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        var entity = new Domain.Entities.Store.ModifierAggregate.ModifierHeader(request.Name, request.IsAutoOpening, request.IsMultipleSelectable, request.Summary, request.MinSelectCount, request.MaxSelectCount);

        // Details are added in request order and before InsertAsync, so the insert sees all of
        // them. A null Details list makes this foreach throw before anything is stored.
        foreach (var d in request.Details)
        {
            entity.AddDetail(d.Name, d.Price, d.IsDefault, d.Summary);
        }

        await unitOfWork.ModifierRepository.InsertAsync(entity);

        return new BaseCommandResponse<short>
        {
            Data= entity.Code,
            Message = _translate.GetValue("سفارشی ساز با موفقیت ثبت شد")
        };
    }
}
