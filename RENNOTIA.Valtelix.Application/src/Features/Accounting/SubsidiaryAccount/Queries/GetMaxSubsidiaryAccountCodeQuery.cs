/*
 * Looks up the highest subsidiary account code stored under one ledger account and returns it as a
 * long in a BaseCommandResponse. The handler does nothing beyond that single repository call.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.SubsidiaryAccount.Queries;

#region - Query ------------------------------------------
public class GetMaxSubsidiaryAccountCodeQuery : IRequest<BaseCommandResponse<long>>
{
    /// <summary>
    /// Not nullable, so a request that leaves it unset sends 0 to the repository.
    /// </summary>
    public long LedgerAccountCode { get; set; }    
}
#endregion

#region - Query Handler ------------------------------------------
internal sealed class GetMaxSubsidiaryAccountCodeQueryHandler : IRequestHandler<GetMaxSubsidiaryAccountCodeQuery, BaseCommandResponse<long>>
{
    private IUnitOfWorkContext _unitOfWorkContext;

    public GetMaxSubsidiaryAccountCodeQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<long>> Handle(GetMaxSubsidiaryAccountCodeQuery request, CancellationToken cancellationToken)
    {
        // The value is returned as it is; the handler does not add one to it or otherwise work out
        // a next code.
        var record = await _unitOfWorkContext.GetUnitOfWork().SubsidiaryAccountRepository.GetMaxCodeAsync(request.LedgerAccountCode);


        return new BaseCommandResponse<long>()
        {
            Data = record,
            
        };
    }
}
#endregion
