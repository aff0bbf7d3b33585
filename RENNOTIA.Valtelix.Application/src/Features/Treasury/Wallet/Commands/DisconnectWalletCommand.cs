/*
 * Declares the wallet disconnect request; its handler sends the wallet's portal key to the
 * provider, then clears the stored key.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Contracts.IServices;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Wallet.Commands;

public class DisconnectWalletCommand : IRequest<BaseCommandResponse<bool>>
{
    /// <summary>
    /// Must name a wallet that already holds a key.
    /// </summary>
    public long Code { get; set; }

}

internal sealed partial class DisconnectWalletCommandHandler : IRequestHandler<DisconnectWalletCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    /// <summary>
    /// Provider client used for the disconnect call.
    /// </summary>
    private readonly ITalrozaService _talrozaService;
    private readonly ITranslate _translate;
}
