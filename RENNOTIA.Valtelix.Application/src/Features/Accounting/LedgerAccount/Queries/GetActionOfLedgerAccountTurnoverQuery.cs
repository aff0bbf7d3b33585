/*
 * Requests the turnover action data of ledger accounts, filtered by account codes at several
 * levels, a local date range, document-number and fiscal-year ranges, the finalized state,
 * document types, and the turnover and balance flags. The handler converts the two date strings
 * with GetSystemDate. It then passes every filter, plus the inherited ActionFooter and Filter, to
 * the ledger-account repository in one call and wraps the result as the response's Data.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.Account;
using RENNOTIA.Valtelix.Application.Enums.Accounting;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.LedgerAccount.Queries;

public class GetActionOfLedgerAccountTurnoverQuery : ActionFooterModel, IRequest<BaseCommandResponse<AccountTurnoverActionDto>>
{

    public long? GroupAccountCode { get; set; }
    public long? SubsidiaryAccountCode { get; set; }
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
    /// <summary>
    /// These two flags are not nullable, unlike the other filters, so an unset flag arrives as
    /// false.
    /// </summary>
    public bool HasTurnover { get; set; }
    public bool HasBalance { get; set; }
    public IEnumerable<AccDocumentType>? Types { get; set; }
}
internal sealed class GetActionOfLedgerAccountTurnoverQueryHandler : IRequestHandler<GetActionOfLedgerAccountTurnoverQuery, BaseCommandResponse<AccountTurnoverActionDto>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetActionOfLedgerAccountTurnoverQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;

    }


    public async Task<BaseCommandResponse<AccountTurnoverActionDto>> Handle(GetActionOfLedgerAccountTurnoverQuery request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        var fromDate = request.FromDateLocal.GetSystemDate();
        var toDate = request.ToDateLocal.GetSystemDate();


        // The arguments are positional. IsFinalized comes before the fiscal-year range here,
        // unlike the property order, so any change must follow the repository's parameter order.
        var data = await unitOfWork.LedgerAccountRepository.GetTurnoverActionAsync(request.ActionFooter, request.GroupAccountCode, request.SubsidiaryAccountCode
              , request.DetailAccountCode, request.CostCenterAccountCode, request.ProjectAccountCode, fromDate, toDate, request.FromNumber, request.ToNumber, request.IsFinalized
              , request.FromFiscalYear, request.ToFiscalYear, request.Types, request.HasTurnover, request.HasBalance, request.Filter);


        return new BaseCommandResponse<AccountTurnoverActionDto>()
        {
            Data = data
        };
    }
}
