using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.LedgerAccount;
using RENNOTIA.Valtelix.Application.Enums.Accounting;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Enums;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.LedgerAccount.Queries;

/// <summary>
/// Paged turnover query. Sort, PageNo and Filter come from the FilterModel base. The selection
/// fields mirror GetLedgerAccountTurnoverActionQuery, so change both together.
/// </summary>
public class GetLedgerAccountTurnoverQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<LedgerAccountTurnoverDto>>>
{
    public long? GroupAccountCode { get; set; }
    public long? SubsidiaryAccountCode { get; set; }
    public long? DetailAccountCode { get; set; }
    public long? CostCenterAccountCode { get; set; }
    public long? ProjectAccountCode { get; set; }
    public string FromDateLocal { get; set; }
    public string ToDateLocal { get; set; }
    public long? FromNumber { get; set; }
    public long? ToNumber { get; set; }
    public short? FromFiscalYear { get; set; }
    public short? ToFiscalYear { get; set; }
    public bool? IsFinalized { get; set; }
    public bool HasTurnover { get; set; }
    public bool HasBalance { get; set; }
    public IEnumerable<AccDocumentType> Types { get; set; }
    public IEnumerable<DocumentStateTurnover> States { get; set; }
    public IEnumerable<SystemModule> IssuerSystems { get; set; }
    public string SelectionCriteria { get; set; }
}

internal sealed class GetLedgerAccountTurnoverQueryHandler(IUnitOfWorkContext unitOfWorkContext) : IRequestHandler<GetLedgerAccountTurnoverQuery, BaseCommandResponse<ResultSet<LedgerAccountTurnoverDto>>>
{
    public async Task<BaseCommandResponse<ResultSet<LedgerAccountTurnoverDto>>> Handle(GetLedgerAccountTurnoverQuery request, CancellationToken cancellationToken)
    {
        var uow = unitOfWorkContext.GetUnitOfWork();
        // Only the two dates are converted. The number and fiscal year bounds and the enum lists
        // go to the repository as sent, null or empty included.
        var fromDate = request.FromDateLocal.GetSystemDate();
        var toDate = request.ToDateLocal.GetSystemDate();

        // This uses the same positional order as the action query, plus Sort and PageNo before
        // SelectionCriteria. Argument types alone will not catch a swapped long? or short? pair.
        var result = await uow.LedgerAccountRepository.GetTurnoverAsync(
            request.GroupAccountCode, request.SubsidiaryAccountCode, request.DetailAccountCode,
            request.CostCenterAccountCode, request.ProjectAccountCode, fromDate, toDate, request.FromNumber, request.ToNumber,
            request.IsFinalized, request.FromFiscalYear, request.ToFiscalYear, request.Types, request.States, request.IssuerSystems, request.HasTurnover, request.HasBalance, request.Filter,
            request.Sort, request.PageNo, request.SelectionCriteria);

        return new BaseCommandResponse<ResultSet<LedgerAccountTurnoverDto>>
        {
            Data = result
        };
    }
}
