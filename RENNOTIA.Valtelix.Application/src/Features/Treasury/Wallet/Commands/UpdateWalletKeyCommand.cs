/*
 * Stores a new key on a wallet. The command carries the wallet code and the key. The handler
 * writes the key through the wallet repository exactly as given, makes no checks of its own, and
 * reports true.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Wallet.Commands;

public class UpdateWalletKeyCommand : IRequest<BaseCommandResponse<bool>>
{
    public string Key { get; set; } = null!;
    public long Code { get; set; }
}

internal sealed partial class UpdateWalletKeyCommandHandler: IRequestHandler<UpdateWalletKeyCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext unitOfWorkContext;

    public UpdateWalletKeyCommandHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        this.unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<bool>> Handle(UpdateWalletKeyCommand request, CancellationToken cancellationToken)
    {

        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        // The disconnect handler calls this same method with null to clear the key.
        await unitOfWork.WalletRepository.UpdateKeyAsync(request.Code, request.Key);

        return new BaseCommandResponse<bool>()
        {
            Data = true,
        };
    }
}
