/*
 * Creates a wallet by building a Wallet entity from the command's name, bank account code, type,
 * mobile number and summary. It inserts the entity through WalletRepository and returns the
 * entity's Code with a translated success message.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.Wallet;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Treasury;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Wallet.Commands;

internal sealed partial class CreateWalletCommandHandler: IRequestHandler<CreateWalletCommand, BaseCommandResponse<long>>
{
    private readonly IUnitOfWorkContext unitOfWorkContext;
    private readonly ITranslate translate;
    public CreateWalletCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        this.unitOfWorkContext = unitOfWorkContext;
        this.translate = translate;
    }

    public async Task<BaseCommandResponse<long>> Handle(CreateWalletCommand request, CancellationToken cancellationToken)
    {
        // The unit of work is fetched once and used for the single insert.
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        // A null code marks a new wallet, and the final argument is true for every wallet created
        // here. No key is set; that is left to UpdateWalletKeyCommand.
        var entity = new Domain.Entities.Treasury.Wallet(request.Name, request.BankAccountCode, request.Type, request.MobileNo, request.Summary, null, true);
        
        // Data is read from entity.Code after this await, so the response carries whatever code
        // the insert leaves on the entity.
        await unitOfWork.WalletRepository.InsertAsync(entity);
        // The literal text is the key passed to translate.GetValue.
        return new BaseCommandResponse<long>()
        {
            Data = entity.Code,
            Message = translate.GetValue("کیف پول با موفقیت ثبت شد"),
        };
    }
}
