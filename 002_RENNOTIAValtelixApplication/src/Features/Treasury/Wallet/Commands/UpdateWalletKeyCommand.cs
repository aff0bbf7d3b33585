using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Wallet.Commands;

public class UpdateWalletKeyCommand : IRequest<BaseCommandResponse<bool>>
{
    public string? Key { get; set; }
    public long Code { get; set; }

}

/// <summary>
/// Key is stored as given, and null is allowed. DisconnectWalletCommand clears the key the same
/// way. No message is set, unlike the other wallet commands.
/// </summary>
internal sealed class UpdateWalletKeyCommandHandler : IRequestHandler<UpdateWalletKeyCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public UpdateWalletKeyCommandHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<bool>> Handle(UpdateWalletKeyCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        await unitOfWork.WalletRepository.UpdateKeyAsync(request.Code, request.Key);

        var response = new BaseCommandResponse<bool>
        {
            Data = true,
        };
        return response;
    }
}
