/*
 * Declares the single-wallet query by Code; its handler returns the repository's WalletDto as the
 * response data, with no message and no not-found check.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.Wallet;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Wallet.Queries;

public class GetWalletQuery : IRequest<BaseCommandResponse<WalletDto>>
{
    public long Code { get; set; }
}

internal sealed partial class GetWalletQueryHandler : IRequestHandler<GetWalletQuery, BaseCommandResponse<WalletDto>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

}
