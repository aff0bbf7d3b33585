/*
 * Answers GetAllSubsidiaryAccountQuery with a paged ResultSet of SubsidiaryAccountLiteDto, passing
 * the ledger account code, active flag, filter, sort and page number from the request to the
 * subsidiary account repository in one call.
 */
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.SubsidiaryAccount;
using RENNOTIA.Valtelix.Application.Features.Accounting.SubsidiaryAccount.Queries;
using MediatR;

using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.SubsidiaryAccount.Queries;

internal sealed class GetSubsidiaryAccountListQueryHandler
    : IRequestHandler<GetAllSubsidiaryAccountQuery, BaseCommandResponse<ResultSet<SubsidiaryAccountLiteDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetSubsidiaryAccountListQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }
    public async Task<BaseCommandResponse<ResultSet<SubsidiaryAccountLiteDto>>>
        Handle(GetAllSubsidiaryAccountQuery request, CancellationToken cancellationToken)
    {
        // PageNo is handed over as it is, with no ToInt conversion, so this handler applies no
        // default or range check to the page.
        var entities = await _unitOfWorkContext.GetUnitOfWork()
            .SubsidiaryAccountRepository
            .GetAllAsync(request.LedgerAccountCode, request.IsActive, request.Filter, request.Sort, request.PageNo);
        return new BaseCommandResponse<ResultSet<SubsidiaryAccountLiteDto>> { Data = entities };
    }
}
