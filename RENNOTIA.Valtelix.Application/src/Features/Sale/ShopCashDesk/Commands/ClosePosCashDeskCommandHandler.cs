using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Sale.ShopCashDesk.Commands;

/// <summary>
/// Closes a shop cash desk at the given time, settled into the chosen treasury cash desk; the
/// validator has checked the desk, its state and the closing time first.
/// </summary>
internal sealed class ClosePosCashDeskCommandHandler : IRequestHandler<ClosePosCashDeskCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext unitOfWorkContext;
    private readonly ITranslate translate;

    public ClosePosCashDeskCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        this.unitOfWorkContext = unitOfWorkContext;
        this.translate = translate;
    }

    public async Task<BaseCommandResponse<bool>> Handle(ClosePosCashDeskCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        await unitOfWork.PosCashDeskRepository.CloseAsync(request.PosCashDeskCode, request.CashDeskCode, request.CloseDatetime);

        return new BaseCommandResponse<bool> { Data = true, Message = translate.GetValue("صندوق فروشگاهی با موفقیت بسته شد") };
    }
}
