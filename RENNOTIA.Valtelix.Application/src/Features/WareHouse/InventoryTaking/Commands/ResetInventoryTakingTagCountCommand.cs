/*
 * Resets the tag count of one inventory taking, identified by its short code, through the
 * warehouse handling repository. It then replies with true and a translated success message. That
 * reply is given whenever the repository call returns without throwing.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.InventoryTaking.Commands;

public class ResetInventoryTakingTagCountCommand : IRequest<BaseCommandResponse<bool>>
{
    public required short InventoryTakingCode { set; get; }
}

internal sealed class ResetInventoryTakingTagCountCommandHandler : IRequestHandler<ResetInventoryTakingTagCountCommand, BaseCommandResponse<bool>>
{
    private IUnitOfWorkContext unitOfWorkContext;
    private ITranslate translate;

    public ResetInventoryTakingTagCountCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        this.unitOfWorkContext = unitOfWorkContext;
        this.translate = translate;
    }

    public async Task<BaseCommandResponse<bool>> Handle(ResetInventoryTakingTagCountCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        // No existence check is made here; the code goes straight to the repository.
        await unitOfWork.WareHouseHandlingRepository.ResetTagCountAsync(request.InventoryTakingCode);

        return new BaseCommandResponse<bool>
        {
            Data = true,
            Message = translate.GetValue("حذف شمارش تگ با موفقیت انجام شد")
        };
    }
}
