using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Contracts.IServices;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Wallet.Commands;

public class DisconnectWalletCommand : IRequest<BaseCommandResponse<bool>>
{
    public long Code { get; set; }

}

internal sealed class DisconnectWalletCommandHandler : IRequestHandler<DisconnectWalletCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITalrozaService _talrozaService;
    private readonly ITranslate _translate;

    public DisconnectWalletCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITalrozaService talrozaService, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _talrozaService = talrozaService;
        _translate = translate;
    }

    public async Task<BaseCommandResponse<bool>> Handle(DisconnectWalletCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        var wallet = await unitOfWork.WalletRepository.GetAsync(request.Code);
        // The stored key is decoded, and the part before the first ':' is the phone number sent to
        // the portal. For example, decoded "A:B" gives "A".
        var phoneNumber = wallet.Key.DecodeStringDotNet().Split(":")[0];

        // Disconnect before clearing the key, because the phone number comes from the stored key.
        // If the portal call throws, the key stays in place.
        await _talrozaService.DisconnectPortalAsync(phoneNumber);

        await unitOfWork.WalletRepository.UpdateKeyAsync(request.Code, null);

        var response = new BaseCommandResponse<bool>
        {
            Data = true,
            Message = _translate.GetValue("قطع اتصال کیف پول انجام شد")
        };

        return response;
    }
}
