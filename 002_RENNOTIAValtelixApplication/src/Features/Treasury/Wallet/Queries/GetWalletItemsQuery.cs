using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.Wallet;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Wallet.Queries;

/// <summary>
/// Search and SelectedCode come from ComboItemParamDto and go to the repository unchanged. The
/// result set is returned as is, with no message.
/// </summary>
public class GetWalletItemsQuery : ComboItemParamDto, IRequest<BaseCommandResponse<ResultSet<WalletItemDto>>>
{
}

internal sealed class GetWalletItemsQueryHandler : IRequestHandler<GetWalletItemsQuery, BaseCommandResponse<ResultSet<WalletItemDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    public GetWalletItemsQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<ResultSet<WalletItemDto>>> Handle(GetWalletItemsQuery request, CancellationToken cancellationToken)
    {
        var data = await _unitOfWorkContext.GetUnitOfWork().WalletRepository.GetItemsAsync(request.Search, request.SelectedCode);

        var response = new BaseCommandResponse<ResultSet<WalletItemDto>> { Data = data };
        return response;
    }

}
