/*
 * Turns the turnover-action request into one repository call. The handler converts the two local
 * date strings with GetSystemDate, then forwards every filter, with ActionFooter first and Filter
 * last, to SubsidiaryAccountRepository.GetTurnoverActionAsync. It wraps the resulting DTO in a
 * response.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.Account;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Accounting.AccountTrunoverAggregate;
using RENNOTIA.Valtelix.Domain.IRepositories.Accounting;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.SubsidiaryAccount.Queries;

internal sealed class GetSubsidiaryAccountTurnoverActionQueryHandler : IRequestHandler<GetSubsidiaryAccountTurnoverActionQuery, BaseCommandResponse<AccountTurnoverActionDto>>
{
    private IUnitOfWorkContext _unitOfWorkContext;

    public GetSubsidiaryAccountTurnoverActionQueryHandler(IUnitOfWorkContext unitOfWorkContext )
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<AccountTurnoverActionDto>> Handle(GetSubsidiaryAccountTurnoverActionQuery request, CancellationToken cancellationToken)
    {
        IUnitOfWork unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        // Both dates are converted here so the repository receives DateTime values rather than
        // strings.
        DateTime? fromDateService = request.FromDateLocal.GetSystemDate();
        DateTime? toDateService = request.ToDateLocal.GetSystemDate();

        // The arguments are positional: IsFinalized comes before the fiscal-year range, unlike the
        // query's declaration order. Any reordering must match the repository signature exactly,
        // or values of the same type could silently swap.
        AccountTurnoverActionDto result = await unitOfWork.SubsidiaryAccountRepository.GetTurnoverActionAsync(request.ActionFooter, request.GroupAccountCode, request.LedgerAccountCode, request.DetailAccountCode, request.CostCenterAccountCode, request.ProjectAccountCode, fromDateService, toDateService, request.FromNumber, request.ToNumber, request.IsFinalized, request.FromFiscalYear, request.ToFiscalYear, request.Types, request.States, request.IssuerSystems, request.HasTurnover, request.HasBalance, request.Filter);

        // The repository result goes out unchanged, with no message set.
        return new BaseCommandResponse<AccountTurnoverActionDto>() { Data = result };
    }

}
