/*
 * Answers a GetAllWalletQuery with the ResultSet of WalletDto that WalletRepository.GetAllAsync
 * returns, passed back unchanged as Data of a BaseCommandResponse.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.Wallet;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Wallet.Queries;

internal sealed partial class GetAllWalletQueryHandler: IRequestHandler<GetAllWalletQuery, BaseCommandResponse<ResultSet<WalletDto>>>
{
    private readonly IUnitOfWorkContext unitOfWorkContext;

    /// <summary>
    /// The unit-of-work source is the only dependency.
    /// </summary>
    public GetAllWalletQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        this.unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<ResultSet<WalletDto>>> Handle(GetAllWalletQuery request, CancellationToken cancellationToken)
    {
        // Filtering, sorting and paging are all left to the repository.
        var result =
            await unitOfWorkContext.GetUnitOfWork().WalletRepository.GetAllAsync(request.Filter, request.Sort,
                request.PageNo);
        // Message is left unset and nothing is checked, so an empty result set comes back as a
        // normal response.
        return new BaseCommandResponse<ResultSet<WalletDto>>()
        {
            Data = result,
        };
    }
}
