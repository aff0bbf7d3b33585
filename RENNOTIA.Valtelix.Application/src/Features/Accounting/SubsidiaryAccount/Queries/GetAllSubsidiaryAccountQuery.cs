/*
 * Pages subsidiary accounts, optionally narrowed by ledger account and active state, on top of the
 * filter, sort and page number inherited from FilterModel. The MediatR handler takes the
 * subsidiary account repository from the unit of work, forwards all five values in one call, and
 * returns the result set unchanged inside a BaseCommandResponse.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.SubsidiaryAccount;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.SubsidiaryAccount.Queries;

#region - Query ------------------------------------------
public class GetAllSubsidiaryAccountQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<SubsidiaryAccountLiteDto>>>
{
    /// <summary>
    /// Both this code and IsActive are nullable and passed as they are, so the repository decides
    /// what a missing value means.
    /// </summary>
    public long? LedgerAccountCode { get; set; }
    public bool? IsActive { get; set; }
}
#endregion


#region - Query Handler ------------------------------------------
internal sealed class GetAllSubsidiaryAccountQueryHandler : IRequestHandler<GetAllSubsidiaryAccountQuery, BaseCommandResponse<ResultSet<SubsidiaryAccountLiteDto>>>
{
    private IUnitOfWorkContext _unitOfWorkContext;

    public GetAllSubsidiaryAccountQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<ResultSet<SubsidiaryAccountLiteDto>>> Handle(GetAllSubsidiaryAccountQuery request, CancellationToken cancellationToken)
    {
        // Arguments go in the order ledger code, active flag, Filter, Sort, PageNo; keep that
        // order if the repository signature changes.
        var result = await _unitOfWorkContext.GetUnitOfWork().SubsidiaryAccountRepository.GetAllAsync(request.LedgerAccountCode, request.IsActive, request.Filter, request.Sort, request.PageNo);

        var dt = new BaseCommandResponse<ResultSet<SubsidiaryAccountLiteDto>>()
        {
            Data = result
        };
        return dt;
    }
}
#endregion
