/*
 * Declares the balance query, which carries an encoded wallet key and returns the provider's
 * balance as an int; its handler holds only the provider client and does no database access.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.Common;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Contracts.IServices;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.Wallet;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Wallet.Queries;

/// <summary>
/// Reads a wallet's balance from the external provider using the wallet's stored key.
/// </summary>
public class GetWalletBalanceQuery : IRequest<BaseCommandResponse<int>>
{
    /// <summary>
    /// The caller supplies the key itself; the handler does not look it up by wallet code.
    /// </summary>
    public string WalletKey { get; set; } = null!;
}

internal sealed partial class GetWalletBalanceQueryHandler : IRequestHandler<GetWalletBalanceQuery, BaseCommandResponse<int>>
{
    private readonly ITalrozaService talrozaService;

    public GetWalletBalanceQueryHandler(ITalrozaService talrozaService)
    {
        this.talrozaService = talrozaService;
    }
}
