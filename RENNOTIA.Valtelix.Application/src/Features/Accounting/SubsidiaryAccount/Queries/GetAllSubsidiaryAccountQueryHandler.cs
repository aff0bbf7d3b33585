/*
 * Answers a MediatR query for a page of subsidiary accounts, optionally narrowed to one ledger
 * account and to active or inactive ones. The handler forwards both optional criteria to the
 * repository, along with the inherited filter, sort and page number. It returns the repository's
 * result set unchanged in a BaseCommandResponse.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.SubsidiaryAccount;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.SubsidiaryAccount.Queries;

public class GetAllSubsidiaryAccountQuery : FilterModel,
    IRequest<BaseCommandResponse<ResultSet<SubsidiaryAccountLiteDto>>>
{
    /// <summary>
    /// Both criteria are nullable and passed through unchanged, so the repository decides what a
    /// null means.
    /// </summary>
    public long? LedgerAccountCode { get; set; }
    public bool? IsActive { get; set; }
}

internal sealed class GetAllSubsidiaryAccountQueryHandler : IRequestHandler<GetAllSubsidiaryAccountQuery,
    BaseCommandResponse<ResultSet<SubsidiaryAccountLiteDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetAllSubsidiaryAccountQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<ResultSet<SubsidiaryAccountLiteDto>>> Handle(
        GetAllSubsidiaryAccountQuery request, CancellationToken cancellationToken)
    {
        var accountsResultSet = await _unitOfWorkContext.GetUnitOfWork().SubsidiaryAccountRepository
            .GetAllAsync(request.LedgerAccountCode, request.IsActive, request.Filter, request.Sort, request.PageNo);

        return new BaseCommandResponse<ResultSet<SubsidiaryAccountLiteDto>>()
        {
            Data = accountsResultSet
        };
    }
}
