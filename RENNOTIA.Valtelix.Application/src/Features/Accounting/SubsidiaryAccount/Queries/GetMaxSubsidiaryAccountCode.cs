/*
 * Answers a MediatR query for the highest subsidiary account code under one ledger account. The
 * repository's value is returned as is in a BaseCommandResponse of long.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.SubsidiaryAccount.Queries;

public class GetMaxSubsidiaryAccountCodeQuery : IRequest<BaseCommandResponse<long>>
{
    /// <summary>
    /// Not nullable, so an unset value arrives as 0 and is passed to the repository unchanged.
    /// </summary>
    public long LedgerAccountCode { get; set; }
}

internal sealed class GetMaxSubsidiaryAccountCodeQueryHandler : IRequestHandler<GetMaxSubsidiaryAccountCodeQuery,
    BaseCommandResponse<long>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetMaxSubsidiaryAccountCodeQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<long>> Handle(
        GetMaxSubsidiaryAccountCodeQuery request, CancellationToken cancellationToken)
    {
        // No adjustment is made here: the repository value goes straight into Data.
        var result = await _unitOfWorkContext.GetUnitOfWork().SubsidiaryAccountRepository
            .GetMaxCodeAsync(request.LedgerAccountCode);

        return new BaseCommandResponse<long>()
        {
            Data = result
        };
    }
}
