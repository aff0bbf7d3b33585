/*
 * Serves the paged turnover list. The handler converts the local date strings with GetSystemDate
 * and forwards all filters to SubsidiaryAccountRepository.GetTurnoverAsync, followed by Filter,
 * Sort and PageNo. It wraps the returned result set without changing it.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.SubsidiaryAccount;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Accounting.AccountTrunoverAggregate;
using RENNOTIA.Valtelix.Domain.IRepositories.Accounting;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.SubsidiaryAccount.Queries;

internal sealed class GetSubsidiaryAccountTurnoverQueryHandler : IRequestHandler<GetSubsidiaryAccountTurnoverQuery, BaseCommandResponse<ResultSet<SubsidiaryAccountTurnoverDto>>>
{
    private IUnitOfWorkContext _unitOfWorkContext;

    public GetSubsidiaryAccountTurnoverQueryHandler(IUnitOfWorkContext unitOfWorkContext )
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    /// <summary>
    /// Follows the same path as the turnover-action handler, but with no ActionFooter and with
    /// paging and sorting appended.
    /// </summary>
    public async Task<BaseCommandResponse<ResultSet<SubsidiaryAccountTurnoverDto>>> Handle(GetSubsidiaryAccountTurnoverQuery request, CancellationToken cancellationToken)
    {
        IUnitOfWork unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        DateTime? fromDateService = request.FromDateLocal.GetSystemDate();
        DateTime? toDateService = request.ToDateLocal.GetSystemDate();

        // The argument order is positional, with IsFinalized before the fiscal years, and must
        // match GetTurnoverAsync's parameter order.
        ResultSet<SubsidiaryAccountTurnoverDto> result = await unitOfWork.SubsidiaryAccountRepository.GetTurnoverAsync(request.GroupAccountCode, request.LedgerAccountCode, request.DetailAccountCode, request.CostCenterAccountCode, request.ProjectAccountCode, fromDateService, toDateService, request.FromNumber, request.ToNumber, request.IsFinalized, request.FromFiscalYear, request.ToFiscalYear, request.Types, request.States, request.IssuerSystems, request.HasTurnover, request.HasBalance, request.Filter, request.Sort, request.PageNo);

        return new BaseCommandResponse<ResultSet<SubsidiaryAccountTurnoverDto>>() { Data = result };
    }

}
