/*
 * Deletes a wallet by the command's Code through WalletRepository and answers with true and a
 * translated confirmation message.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Wallet.Commands;

internal sealed partial class DeleteWalletCommandHandler: IRequestHandler<DeleteWalletCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext unitOfWorkContext;
    private readonly ITranslate translate;

    /// <summary>
    /// Both dependencies come in through the constructor and are stored as readonly fields.
    /// </summary>
    public DeleteWalletCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        this.unitOfWorkContext = unitOfWorkContext;
        this.translate = translate;
    }

    public async Task<BaseCommandResponse<bool>> Handle(DeleteWalletCommand request, CancellationToken cancellationToken)
    {

        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        // Any link at the provider is left as it is; use DisconnectWalletCommand first to release
        // it.
        await unitOfWork.WalletRepository.DeleteAsync(request.Code);

        // Data is true whenever DeleteAsync completes. Handle has no path that returns false, so a
        // failed delete reaches the caller only as an exception.
        return new BaseCommandResponse<bool>()
        {
            Data = true,
            Message = translate.GetValue("کیف پول با موفقیت حذف شد"),
        };
    }
}
