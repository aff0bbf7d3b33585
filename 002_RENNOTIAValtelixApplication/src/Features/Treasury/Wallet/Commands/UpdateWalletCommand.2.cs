using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.Wallet;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Treasury;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Wallet.Commands;

/// <summary>
/// Same fields as create plus the code of the wallet to change.
/// </summary>
public class UpdateWalletCommand : WalletParamDto, IRequest<BaseCommandResponse<bool>>
{
    public long Code { get; set; }
}

internal sealed class UpdateWalletCommandHandler: IRequestHandler<UpdateWalletCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext unitOfWorkContext;
    private readonly ITranslate translate;
    public UpdateWalletCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        this.unitOfWorkContext = unitOfWorkContext;
        this.translate = translate;
    }

    public async Task<BaseCommandResponse<bool>> Handle(UpdateWalletCommand request, CancellationToken cancellationToken)
    {

        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        // The entity is rebuilt from the request with the same trailing true flag as create. No
        // key is passed, so the stored key is left to UpdateWalletKeyCommand.
        var entity = new Domain.Entities.Treasury.Wallet(request.Name, request.BankAccountCode, request.Type,
            request.MobileNo, request.Summary, request.Code, true);
        
        await unitOfWork.WalletRepository.UpdateAsync(entity);

        return new BaseCommandResponse<bool>()
        {
            Data = true,
            Message = translate.GetValue("کیف پول با موفقیت ویرایش شد"),
        };
    }
}
