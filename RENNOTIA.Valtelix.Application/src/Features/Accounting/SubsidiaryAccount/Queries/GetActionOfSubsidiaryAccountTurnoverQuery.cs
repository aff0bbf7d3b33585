/*
 * Carries a subsidiary-account turnover request and answers it with one AccountTurnoverActionDto.
 * The query holds optional account codes at group, ledger, detail, cost-center and project level.
 * It also holds date, document-number, fiscal-year, finalized, document-type and turnover/balance
 * filters. The handler converts the two local date strings with GetSystemDate. It then hands every
 * value, together with ActionFooter and Filter from ActionFooterModel, to the subsidiary account
 * repository in a single call and wraps the result as returned.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.Account;
using RENNOTIA.Valtelix.Application.Enums.Accounting;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.SubsidiaryAccount.Queries;

public  class GetActionOfSubsidiaryAccountTurnoverQuery : ActionFooterModel, IRequest<BaseCommandResponse<AccountTurnoverActionDto>>
{
    public long? GroupAccountCode { get; set; }
    public long? LedgerAccountCode { get; set; }
    public long? DetailAccountCode { get; set; }
    public long? CostCenterAccountCode { get; set; }
    public long? ProjectAccountCode { get; set; }
    public string? FromDateLocal { get; set; }
    public string? ToDateLocal { get; set; }
    public long? FromNumber { get; set; }
    public long? ToNumber { get; set; }
    public short? FromFiscalYear { get; set; }
    public short? ToFiscalYear { get; set; }
    public bool? IsFinalized { get; set; }
    public bool HasTurnover { get; set; }
    public bool HasBalance { get; set; }
    public IEnumerable<AccDocumentType> Types { get; set; }
}


internal sealed class GetActionOfSubsidiaryAccountTurnoverQueryHandler : IRequestHandler<GetActionOfSubsidiaryAccountTurnoverQuery, BaseCommandResponse<AccountTurnoverActionDto>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    public GetActionOfSubsidiaryAccountTurnoverQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<AccountTurnoverActionDto>>
        Handle(GetActionOfSubsidiaryAccountTurnoverQuery request, CancellationToken cancellationToken)
    {
        var uow = _unitOfWorkContext.GetUnitOfWork();
        var fromDate = request.FromDateLocal.GetSystemDate();
        var toDate = request.ToDateLocal.GetSystemDate();

        // Arguments are positional and several share a type: HasTurnover and HasBalance are both
        // bool, and the account codes and document numbers are all long?. Reordering them here
        // still compiles but silently swaps filters, so keep this order matched to
        // GetActionOfTurnoverAsync's parameters.
        var entities = await uow.SubsidiaryAccountRepository.GetActionOfTurnoverAsync(
            request.ActionFooter,
            request.GroupAccountCode,
            request.LedgerAccountCode,
            request.DetailAccountCode,
            request.CostCenterAccountCode,
            request.ProjectAccountCode,
            fromDate,
            toDate,
            request.FromNumber,
            request.ToNumber,
            request.IsFinalized,
            request.FromFiscalYear,
            request.ToFiscalYear,
            request.Types,
            request.HasTurnover,
            request.HasBalance,
            request.Filter);

        return new BaseCommandResponse<AccountTurnoverActionDto> { Data = entities };
    }
}
