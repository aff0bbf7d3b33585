/*
 * Fetches one wallet by its code through the unit of work's wallet repository. The repository's
 * WalletDto is returned unchanged as the response data, and no message is set.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.Wallet;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Wallet.Queries;

internal sealed partial class GetWalletQueryHandler : IRequestHandler<GetWalletQuery, BaseCommandResponse<WalletDto>>
{
    private readonly IUnitOfWorkContext unitOfWorkContext;

    public GetWalletQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        this.unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<WalletDto>> Handle(GetWalletQuery request, CancellationToken cancellationToken)
    {
        // The unit of work is taken from the context on each request rather than held in a field.
        var result = await unitOfWorkContext.GetUnitOfWork().WalletRepository.GetAsync(request.Code);
        return new BaseCommandResponse<WalletDto>()
        {
            Data = result,
        };
    }
}
