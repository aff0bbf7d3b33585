/*
 * Returns the highest ledger account code the repository reports for the given group account code,
 * wrapped in a response. The value comes straight from GetMaxCodeAsync; no next code is computed
 * here.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.LedgerAccount.Queries;

public class GetMaxLedgerAccountCodeQuery : IRequest<BaseCommandResponse<long>>
{
    public long GroupAccountCode { get; set; }
}

internal sealed class GetMaxLedgerAccountCodeQueryHandler(IUnitOfWorkContext unitOfWorkContext) : IRequestHandler<GetMaxLedgerAccountCodeQuery, BaseCommandResponse<long>>
{
    public async Task<BaseCommandResponse<long>> Handle(GetMaxLedgerAccountCodeQuery request, CancellationToken cancellationToken)
    {
        var result = await unitOfWorkContext.GetUnitOfWork().LedgerAccountRepository.GetMaxCodeAsync(request.GroupAccountCode);

        return new BaseCommandResponse<long>
        {
            Data = result
        };
    }
}
