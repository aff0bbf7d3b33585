/*
 * Returns group account turnover rows. The handler first turns the two date strings into system
 * dates with GetSystemDate. It then forwards them, with the account, number, fiscal-year,
 * finalization, type, state and issuer filters and FilterModel's Filter, Sort and PageNo, to the
 * repository and wraps the ResultSet in a response.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.GroupAccount;
using RENNOTIA.Valtelix.Application.Enums.Accounting;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Enums;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.GroupAccount.Queries;

/// <summary>
/// کوئری دریافت گردش حساب گروه
/// </summary>
public class GetGroupAccountTurnoverQuery : FilterModel,
    IRequest<BaseCommandResponse<ResultSet<GroupAccountTurnoverDto>>>
{
    #region Filter Records
    public long? LedgerAccountCode { get; set; }
    public long? SubsidiaryAccountCode { get; set; }
    public long? DetailAccountCode { get; set; }
    public long? CostCenterAccountCode { get; set; }
    public long? ProjectAccountCode { get; set; }
    /// <summary>
    /// The dates arrive as strings, not DateTime, and are converted in the handler before they
    /// reach the repository.
    /// </summary>
    public string? FromDateLocal { get; set; }
    public string? ToDateLocal { get; set; }
    public long? FromNumber { get; set; }
    public long? ToNumber { get; set; }
    public short? FromFiscalYear { get; set; }
    public short? ToFiscalYear { get; set; }
    public bool? IsFinalized { get; set; }
    /// <summary>
    /// Because these flags are non-nullable, an omitted value is sent as false.
    /// </summary>
    public bool HasTurnover { get; set; }
    public bool HasBalance { get; set; }
    public IEnumerable<AccDocumentType>? Types { get; set; }
    public IEnumerable<DocumentStateTurnover>? States { get; set; }
    public IEnumerable<SystemModule>? IssuerSystems { get; set; }
    #endregion
}

/// <summary>
/// کوئری دریافت گردش حساب گروه
/// </summary>
internal sealed class GetGroupAccountTurnoverQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    : IRequestHandler<GetGroupAccountTurnoverQuery, BaseCommandResponse<ResultSet<GroupAccountTurnoverDto>>>
{
    public async Task<BaseCommandResponse<ResultSet<GroupAccountTurnoverDto>>> Handle(GetGroupAccountTurnoverQuery request, CancellationToken cancellationToken)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();
        // Both bounds are converted before the repository call, and what a null or empty string
        // becomes is up to GetSystemDate.
        var fromDate = request.FromDateLocal.GetSystemDate();
        var toDate = request.ToDateLocal.GetSystemDate();

        // The argument order matches the action query, with IsFinalized ahead of the fiscal years.
        // Unlike that query, this one also passes Sort and PageNo.
        var queryData = await unitOfWork.GroupAccountRepository.GetTurnoverAsync(
            request.LedgerAccountCode, request.SubsidiaryAccountCode, request.DetailAccountCode,
            request.CostCenterAccountCode, request.ProjectAccountCode,
            fromDate, toDate, request.FromNumber, request.ToNumber,
            request.IsFinalized, request.FromFiscalYear, request.ToFiscalYear,
            request.Types, request.States, request.IssuerSystems, request.HasTurnover, request.HasBalance,
            request.Filter, request.Sort, request.PageNo);

        return new BaseCommandResponse<ResultSet<GroupAccountTurnoverDto>>
        {
            Data = queryData
        };
    }
}
