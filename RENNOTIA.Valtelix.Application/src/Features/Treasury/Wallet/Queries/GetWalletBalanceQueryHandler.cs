/*
 * Answers a wallet balance request by decoding the caller's WalletKey with DecodeStringDotNet and
 * keeping the text before the first '|'. It then asks the Talroza service for that wallet's
 * balance and returns the int in the response.
 */
using RENNOTIA.Valtelix.Application.Contracts.IServices;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Wallet.Queries;
internal sealed partial class GetWalletBalanceQueryHandler : IRequestHandler<GetWalletBalanceQuery, BaseCommandResponse<int>>
{
    private readonly ITalrozaService _talrozaService;

    public async Task<BaseCommandResponse<int>> Handle(GetWalletBalanceQuery request, CancellationToken cancellationToken)
    {
            // When the decoded text has no '|', Split yields one element, so the whole decoded key
            // is used.
            var pass = request.WalletKey.DecodeStringDotNet().Split("|")[0];
            var data = await talrozaService.GetWalletBalanceAsync(pass);

            return new BaseCommandResponse<int>()
            {
                Data = data,
            };
    }
}
