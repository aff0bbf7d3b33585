/*
 * Pages subsidiary accounts restricted to one detail account group. The query carries the group
 * code plus the filter, sort and page number it inherits from FilterModel. The MediatR handler
 * takes the subsidiary account repository from the current unit of work, passes those values to
 * it, and wraps the returned result set in a BaseCommandResponse.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.SubsidiaryAccount;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.SubsidiaryAccount.Queries;

#region - Query ------------------------------------------
public class GetAllSubsidiaryAccountByDetailAccountGroupQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<SubsidiaryAccountLiteDto>>>
{
    /// <summary>
    /// Nullable, and passed to the repository unchanged; the handler applies no default.
    /// </summary>
    public long? DetailAccountGroupCode { get; set; }
}
#endregion


#region - Query Handler ------------------------------------------
internal sealed class GetAllSubsidiaryAccountByDetailAccountGroupQueryHandler : IRequestHandler<GetAllSubsidiaryAccountByDetailAccountGroupQuery, BaseCommandResponse<ResultSet<SubsidiaryAccountLiteDto>>>
{
    private IUnitOfWorkContext _unitOfWorkContext;

    public GetAllSubsidiaryAccountByDetailAccountGroupQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<ResultSet<SubsidiaryAccountLiteDto>>> Handle(GetAllSubsidiaryAccountByDetailAccountGroupQuery request, CancellationToken cancellationToken)
    {
        // Only the group code, Filter, Sort and PageNo reach the repository; the cancellation
        // token is not passed on.
        var result = await _unitOfWorkContext.GetUnitOfWork().SubsidiaryAccountRepository.GetAllByDetailAccountGroupAsync(request.DetailAccountGroupCode, request.Filter, request.Sort, request.PageNo);

        // Data holds the repository's result set as returned, and no other response fields are set
        // here.
        var dt = new BaseCommandResponse<ResultSet<SubsidiaryAccountLiteDto>>()
        {
            Data = result
        };
        return dt;
    }
}
#endregion
