using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.Wallet;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Treasury;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Wallet.Commands;

public class CreateWalletCommand : WalletParamDto, IRequest<BaseCommandResponse<long>>
{

}

internal sealed class CreateWalletCommandHandler : IRequestHandler<CreateWalletCommand, BaseCommandResponse<long>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;

    public CreateWalletCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }

    /// <summary>
    /// Key is not among the constructor arguments. UpdateWalletKeyCommand stores it separately.
    /// </summary>
    public async Task<BaseCommandResponse<long>> Handle(CreateWalletCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        var entity = new Domain.Entities.Treasury.Wallet(request.Name, request.BankAccountCode, request.Type, request.MobileNo, request.Summary);
        await unitOfWork.WalletRepository.InsertAsync(entity);

        var response = new BaseCommandResponse<long>
        {
            Data = entity.Code,
            Message = _translate.GetValue("کیف پول با موفقیت ثبت شد")
        };

        return response;
    }
}
