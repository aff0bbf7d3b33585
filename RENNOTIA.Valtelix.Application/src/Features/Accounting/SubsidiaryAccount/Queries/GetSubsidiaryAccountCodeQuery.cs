/*
 * Asks the subsidiary account repository for a code tied to a given ledger code. The query carries
 * only the ledger code. The handler passes it to GetCodeAsync and returns that long unchanged as
 * the response's Data.
 */
using System.Threading;
using System.Threading.Tasks;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.SubsidiaryAccount;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.SubsidiaryAccount.Queries;

public class GetSubsidiaryAccountCodeQuery : IRequest<BaseCommandResponse<long>>
{
    /// <summary>
    /// Forwarded as is to GetCodeAsync; no range or zero check happens before the repository call.
    /// </summary>
    public long LedgerCode { get; set; } 
}



public class GetSubsidiaryAccountCodeHandler : IRequestHandler<GetSubsidiaryAccountCodeQuery,  BaseCommandResponse<long>> 
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;


    public GetSubsidiaryAccountCodeHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<long>> Handle(GetSubsidiaryAccountCodeQuery request, CancellationToken cancellationToken)
    {
        var result = await _unitOfWorkContext.GetUnitOfWork().SubsidiaryAccountRepository.GetCodeAsync(request.LedgerCode);

        return new BaseCommandResponse<long>
        {
            Data = result,
        };
    }
}
