/*
 * Updates a wallet by building a fresh Wallet entity from the request's name, bank account code,
 * type, mobile number, summary and code. That entity is handed to the wallet repository's
 * UpdateAsync. The handler then answers with Data true and a translated success message.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.Wallet;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Wallet.Commands;

public class UpdateWalletCommand : WalletParamDto, IRequest<BaseCommandResponse<bool>>
{
    public long Code { get; set; }

}

internal sealed partial class UpdateWalletCommandHandler : IRequestHandler<UpdateWalletCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;

    public async Task<BaseCommandResponse<bool>> Handle(UpdateWalletCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();
        // Code is declared on the command itself rather than on WalletParamDto, and it is passed
        // last to the constructor alongside the shared wallet fields.
        var entity = new Domain.Entities.Treasury.Wallet(request.Name, request.BankAccountCode, request.Type, request.MobileNo, request.Summary, request.Code);
        await unitOfWork.WalletRepository.UpdateAsync(entity);

        return new BaseCommandResponse<bool>
        {
            Data = true,
            Message = translate.GetValue("کیف پول با موفقیت ویرایش شد")
        };
    }
}
