/*
 * Disconnects a wallet in three steps: it reads the wallet's stored key, asks the external portal
 * service to disconnect, and then clears the key. The portal call comes before the key is cleared.
 * If that call throws, the stored key stays in place and the command can be sent again.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Contracts.IServices;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Wallet.Commands;

internal sealed partial class DisconnectWalletCommandHandler: 
    IRequestHandler<DisconnectWalletCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext unitOfWorkContext;
    private readonly ITalrozaService talrozaService;
    private readonly ITranslate translate;
    public DisconnectWalletCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITalrozaService talrozaService, 
        ITranslate translate)
    {
        this.unitOfWorkContext = unitOfWorkContext;
        this.talrozaService = talrozaService;
        this.translate = translate;
    }
    
    public async Task<BaseCommandResponse<bool>> Handle(DisconnectWalletCommand request,
        CancellationToken cancellationToken)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();
        var targetWallet = await unitOfWork.WalletRepository.GetAsync(request.Code);
        // The stored key is decoded and split on colons, and only the first segment is sent as the
        // portal key. For example, a decoded "abc:xyz" gives "abc", and a key with no colon is
        // used whole.
        var portalKey = targetWallet.Key.DecodeStringDotNet().Split(":")[0];
        await talrozaService.DisconnectPortalAsync(portalKey);
    
        // Clears the stored key by passing null to the same repository method that
        // UpdateWalletKeyCommand uses to set a key.
        await unitOfWork.WalletRepository.UpdateKeyAsync(request.Code, null);
        return new BaseCommandResponse<bool>()
        {
            Data = true,
            Message = translate.GetValue("قطع اتصال کیف پول انجام شد"),
        };
    }
}
