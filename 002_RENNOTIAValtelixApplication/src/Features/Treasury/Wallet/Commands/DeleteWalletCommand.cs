using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Wallet.Commands;

public class DeleteWalletCommand : IRequest<BaseCommandResponse<bool>>
{
    public long Code { get; set; }

}

internal sealed class DeleteWalletCommandHandler : IRequestHandler<DeleteWalletCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;

    public DeleteWalletCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }

    /// <summary>
    /// Data is true whenever DeleteAsync completes without throwing. This handler never reports
    /// false.
    /// </summary>
    public async Task<BaseCommandResponse<bool>> Handle(DeleteWalletCommand request, CancellationToken cancellationToken)
    {
        await _unitOfWorkContext.GetUnitOfWork().WalletRepository.DeleteAsync(request.Code);

        var response = new BaseCommandResponse<bool>
        {
            Data = true,
            Message = _translate.GetValue("کیف پول با موفقیت حذف شد")
        };

        return response;
    }
}
