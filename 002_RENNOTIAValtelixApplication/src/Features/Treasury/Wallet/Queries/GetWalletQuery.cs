using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.Wallet;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Wallet.Queries;

public class GetWalletQuery : IRequest<BaseCommandResponse<WalletDto>>
{
    public long Code { get; set; }
}

internal sealed class GetWalletQueryHandler : IRequestHandler<GetWalletQuery, BaseCommandResponse<WalletDto>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    public GetWalletQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    /// <summary>
    /// Data holds whatever the repository returns for Code, unchanged. No message is set, so
    /// callers read only Data.
    /// </summary>
    public async Task<BaseCommandResponse<WalletDto>> Handle(GetWalletQuery request, CancellationToken cancellationToken)
    {

        var data = await _unitOfWorkContext.GetUnitOfWork().WalletRepository.GetAsync(request.Code);

        var response = new BaseCommandResponse<WalletDto> { Data = data };
        return response;
    }

}
