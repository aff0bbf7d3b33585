/*
 * Asks the repository for an action result over group account turnover. The input is the footer
 * action from ActionFooterModel plus optional account, date, document number, fiscal year,
 * finalization, type, state and issuer filters. The handler forwards each filter unchanged in the
 * repository's parameter order and wraps the AccountTurnoverActionDto in a response. Unlike the
 * turnover listing query, dates arrive here as DateTime and no sort or page number is passed.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.Account;
using RENNOTIA.Valtelix.Application.Enums.Accounting;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Enums;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.GroupAccount.Queries;

/// <summary>
/// کوئری دریافت عملیات سطح بندی گردش حساب گروه
/// </summary>
public class GetGroupAccountTurnoverActionQuery : ActionFooterModel,
    IRequest<BaseCommandResponse<AccountTurnoverActionDto>>
{
    #region Filter Records
    /// <summary>
    /// The five account codes are all nullable, and each one is forwarded as-is, including null.
    /// </summary>
    public long? LedgerAccountCode { get; set; }
    public long? SubsidiaryAccountCode { get; set; }
    public long? DetailAccountCode { get; set; }
    public long? CostCenterAccountCode { get; set; }
    public long? ProjectAccountCode { get; set; }
    /// <summary>
    /// Date, document number and fiscal year bounds come in pairs, and each side of a pair is
    /// optional and forwarded on its own.
    /// </summary>
    public DateTime? FromDate { get; set; }
    public DateTime? ToDate { get; set; }
    public long? FromNumber { get; set; }
    public long? ToNumber { get; set; }
    public short? FromFiscalYear { get; set; }
    public short? ToFiscalYear { get; set; }
    public bool? IsFinalized { get; set; }
    /// <summary>
    /// HasTurnover and HasBalance are not nullable, so an omitted value reaches the repository as
    /// false.
    /// </summary>
    public bool HasTurnover { get; set; }
    public bool HasBalance { get; set; }
    /// <summary>
    /// These enum collections may be null and are handed over by reference, without any check.
    /// </summary>
    public IEnumerable<AccDocumentType>? Types { get; set; }
    public IEnumerable<DocumentStateTurnover>? States { get; set; }
    public IEnumerable<SystemModule>? IssuerSystems { get; set; }
    #endregion
}

/// <summary>
/// کوئری دریافت عملیات سطح بندی گردش حساب گروه
/// </summary>
internal sealed class GetGroupAccountTurnoverActionQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    : IRequestHandler<GetGroupAccountTurnoverActionQuery, BaseCommandResponse<AccountTurnoverActionDto>>
{
    public async Task<BaseCommandResponse<AccountTurnoverActionDto>> Handle(GetGroupAccountTurnoverActionQuery request, CancellationToken cancellationToken)
    {
        // IsFinalized is passed before the fiscal-year bounds, unlike the property order. Several
        // neighbouring arguments share a type: the five account codes are all long?, and so are
        // the two number bounds. Swapping any of them would still compile, so the order must match
        // the repository signature by hand.
        var queryData = await unitOfWorkContext.GetUnitOfWork().GroupAccountRepository.GetTurnoverActionAsync(
            request.ActionFooter,
            request.LedgerAccountCode, request.SubsidiaryAccountCode, request.DetailAccountCode,
            request.CostCenterAccountCode, request.ProjectAccountCode,
            request.FromDate, request.ToDate, request.FromNumber, request.ToNumber,
            request.IsFinalized, request.FromFiscalYear, request.ToFiscalYear,
            request.Types, request.States, request.IssuerSystems, request.HasTurnover, request.HasBalance, request.Filter);

        return new BaseCommandResponse<AccountTurnoverActionDto>
        {
            Data = queryData
        };
    }
}
