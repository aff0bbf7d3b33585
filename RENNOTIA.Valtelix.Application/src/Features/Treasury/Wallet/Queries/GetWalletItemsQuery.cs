/*
 * Declares the wallet combo-item query, which takes ComboItemParamDto parameters, and its handler,
 * which holds a unit-of-work context and answers with a ResultSet of WalletItemDto inside a
 * BaseCommandResponse.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.Wallet;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Wallet.Queries;

public class GetWalletItemsQuery : ComboItemParamDto, IRequest<BaseCommandResponse<ResultSet<WalletItemDto>>>
{
}

internal sealed partial class GetWalletItemsQueryHandler : IRequestHandler<GetWalletItemsQuery, BaseCommandResponse<ResultSet<WalletItemDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

}
