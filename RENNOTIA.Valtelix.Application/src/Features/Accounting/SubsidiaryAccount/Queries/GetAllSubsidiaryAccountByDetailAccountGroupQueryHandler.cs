/*
 * Answers a MediatR query for a page of subsidiary accounts that belong to a given detail account
 * group. The handler passes the group code to the subsidiary account repository, together with the
 * filter, sort and page number that the query inherits from FilterModel. It wraps the returned
 * result set unchanged in a BaseCommandResponse.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.SubsidiaryAccount;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.SubsidiaryAccount.Queries;

public class GetAllSubsidiaryAccountByDetailAccountGroupQuery : FilterModel,
    IRequest<BaseCommandResponse<ResultSet<SubsidiaryAccountLiteDto>>>
{
    /// <summary>
    /// Nullable, and handed to the repository as is, so what a null code selects is decided there.
    /// </summary>
    public long? DetailAccountGroupCode { get; set; }
}

internal sealed class GetAllSubsidiaryAccountByDetailAccountGroupQueryHandler : IRequestHandler<
    GetAllSubsidiaryAccountByDetailAccountGroupQuery, BaseCommandResponse<ResultSet<SubsidiaryAccountLiteDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetAllSubsidiaryAccountByDetailAccountGroupQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<ResultSet<SubsidiaryAccountLiteDto>>> Handle(
        GetAllSubsidiaryAccountByDetailAccountGroupQuery request, CancellationToken cancellationToken)
    {
        var accountsResultSet = await _unitOfWorkContext.GetUnitOfWork().SubsidiaryAccountRepository
            .GetAllByDetailAccountGroupAsync(request.DetailAccountGroupCode, request.Filter, request.Sort, request.PageNo);

        return new BaseCommandResponse<ResultSet<SubsidiaryAccountLiteDto>>()
        {
            Data = accountsResultSet
        };
    }
}
