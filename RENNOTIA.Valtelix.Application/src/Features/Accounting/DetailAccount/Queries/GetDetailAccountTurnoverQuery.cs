/*
 * Answers a paged detail-account turnover report. The query object gathers account codes at each
 * level, date, number and fiscal-year ranges, and document filters. Its handler converts the two
 * local date strings, replaces null type and state lists with empty ones, and passes everything,
 * with the inherited filter, sort and page number, to the detail account repository in one call.
 * The repository's result set is returned unchanged inside a response.
 */
using MediatR;
using Utils;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.DetailAccount;
using RENNOTIA.Valtelix.Application.Enums.Accounting;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Enums;
using RENNOTIA.Valtelix.Domain.Enums.Accounting;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.DetailAccount.Queries;
public class GetDetailAccountTurnoverQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<DetailAccountTurnoverDto>>>
{
    public DetailAccountLevel Level { get; set; }
    public long? GroupAccountCode { get; set; }
    public long? LedgerAccountCode { get; set; }
    public long? SubsidiaryAccountCode { get; set; }
    public long? DetailAccountCode { get; set; }
    public long? CostCenterAccountCode { get; set; }
    public long? ProjectAccountCode { get; set; }
    /// <summary>
    /// Dates arrive as local-format text and are converted only inside the handler.
    /// </summary>
    public string FromDateLocal { get; set; }
    public string ToDateLocal { get; set; }
    public long? FromNumber { get; set; }
    public long? ToNumber { get; set; }
    public short? FromFiscalYear { get; set; }
    public short? ToFiscalYear { get; set; }
    public bool? IsFinalized { get; set; }
    public bool HasTurnover { get; set; }
    public bool HasBalance { get; set; }
    /// <summary>
    /// A null Types or States is replaced by an empty collection before the repository call, while
    /// IssuerSystems is passed on as given.
    /// </summary>
    public IEnumerable<AccDocumentType> Types { get; set; }
    public IEnumerable<DocumentStateTurnover> States { get; set; }
    public IEnumerable<SystemModule> IssuerSystems { get; set; }
    public string selectionCriteria { get; set; }
}

internal sealed class GetDetailAccountTurnoverQueryHandler(IUnitOfWorkContext unitOfWorkContext) : IRequestHandler<GetDetailAccountTurnoverQuery, BaseCommandResponse<ResultSet<DetailAccountTurnoverDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext = unitOfWorkContext;

    public async Task<BaseCommandResponse<ResultSet<DetailAccountTurnoverDto>>> Handle(GetDetailAccountTurnoverQuery request, CancellationToken cancellationToken)
    {
        // The argument order must match the parameters of GetTurnoverAsync: IsFinalized comes
        // before the fiscal-year bounds here, unlike the property order. Each date string is
        // converted with default passed as defaultDate.
        var items = await _unitOfWorkContext.GetUnitOfWork().DetailAccountRepository.GetTurnoverAsync(
            request.Level, request.GroupAccountCode, request.LedgerAccountCode, request.SubsidiaryAccountCode,
            request.DetailAccountCode, request.CostCenterAccountCode, request.ProjectAccountCode,
            request.FromDateLocal.GetSystemDate(defaultDate: default), request.ToDateLocal.GetSystemDate(defaultDate: default),
            request.FromNumber, request.ToNumber, request.IsFinalized, request.FromFiscalYear, request.ToFiscalYear,
            request.Types ?? [], request.States ?? [], request.IssuerSystems,
            request.HasTurnover, request.HasBalance, request.Filter, request.Sort, request.PageNo);

        return new BaseCommandResponse<ResultSet<DetailAccountTurnoverDto>> { Data = items };
    }
}
