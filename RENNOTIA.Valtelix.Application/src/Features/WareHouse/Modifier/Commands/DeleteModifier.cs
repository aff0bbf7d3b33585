/*
 * Deletes a modifier by its code through the modifier repository and returns true with a
 * translated success message.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.Modifier.Commands;

public class DeleteModifierCommand : IRequest<BaseCommandResponse<bool>>
{
    public short Code { get; set; }
}

internal sealed class DeleteModifierCommandHandler : IRequestHandler<DeleteModifierCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;

    public DeleteModifierCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }

    public async Task<BaseCommandResponse<bool>> Handle(DeleteModifierCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        // No existence check comes first, and true is returned once DeleteAsync completes without
        // throwing. What happens to the modifier's details or product links is decided in the
        // repository.
        await unitOfWork.ModifierRepository.DeleteAsync(request.Code);

        return new BaseCommandResponse<bool>
        {
            Data = true,
            Message = _translate.GetValue("سفارشی ساز با موفقیت حذف شد")
        };
    }
}
