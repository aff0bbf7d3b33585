/*
 * Answers a GetWalletItemsQuery with a ResultSet of WalletItemDto, fetched by search text through
 * WalletRepository.GetItemsAsync and returned unchanged as Data.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.Wallet;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Wallet.Queries;

internal sealed partial class GetWalletItemsQueryHandler: IRequestHandler<GetWalletItemsQuery, BaseCommandResponse<ResultSet<WalletItemDto>>>
{
    private readonly IUnitOfWorkContext unitOfWorkContext;

    /// <summary>
    /// Stores the unit-of-work source, which is resolved again through GetUnitOfWork() on each call
    /// to Handle.
    /// </summary>
    public GetWalletItemsQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        this.unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<ResultSet<WalletItemDto>>> Handle(GetWalletItemsQuery request, CancellationToken cancellationToken)
    {
        // SelectedCode is handed to the repository along with the search text.
        var result =
            await unitOfWorkContext.GetUnitOfWork().WalletRepository.GetItemsAsync(request.Search, request.SelectedCode);
        // Only Data is set, and an empty result is returned as is, not as an error.
        return new BaseCommandResponse<ResultSet<WalletItemDto>>()
        {
            Data = result,
        };
    }
}
