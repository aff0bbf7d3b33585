/*
 * Fetches the highest ledger-account code stored under a group. The handler passes GroupCode to
 * the ledger-account repository and returns the number as Data.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.LedgerAccount.Queries;

public sealed class GetLedgerAccountMaxCodeQuery : IRequest<BaseCommandResponse<long>>
{
    /// <summary>
    /// GroupCode is not nullable, so a request that omits it queries with group 0.
    /// </summary>
    public long GroupCode { get; set; }


}

internal sealed class GetLedgerAccountMaxCodeQueryHandler : IRequestHandler<GetLedgerAccountMaxCodeQuery, BaseCommandResponse<long>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetLedgerAccountMaxCodeQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;

    }


    public async Task<BaseCommandResponse<long>> Handle(GetLedgerAccountMaxCodeQuery request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        var data = await unitOfWork.LedgerAccountRepository.GetMaxCodeAsync(request.GroupCode);

        // The response carries only Data; no message is set.
        return new BaseCommandResponse<long>()
        {
            Data = data
        };

    }
}
