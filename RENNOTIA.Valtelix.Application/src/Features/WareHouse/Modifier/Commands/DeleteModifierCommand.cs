/*
 * Deletes a modifier by its short code through the modifier repository. It replies with true and a
 * translated success message whenever the repository call returns without throwing.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.Modifier.Commands;

public class DeleteModifierCommand : IRequest<BaseCommandResponse<bool>>
{
    public required short Code { set; get; }
}

internal sealed class DeleteModifierCommandHandler : IRequestHandler<DeleteModifierCommand, BaseCommandResponse<bool>>
{
    private IUnitOfWorkContext unitOfWorkContext;
    private ITranslate translate;

    public DeleteModifierCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        this.unitOfWorkContext = unitOfWorkContext;
        this.translate = translate;
    }

    public async Task<BaseCommandResponse<bool>> Handle(DeleteModifierCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        // Only the modifier's code is sent; no detail is removed separately here, unlike
        // DeleteModifierDetailCommand, which targets one detail.
        await unitOfWork.ModifierRepository.DeleteAsync(request.Code);

        return new BaseCommandResponse<bool>
        {
            Data = true,
            Message = translate.GetValue("سفارشی ساز با موفقیت حذف شد")
        };
    }
}
