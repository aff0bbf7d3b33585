/*
 * Serves the totals footer of the article list. The query carries optional account, date, number,
 * fiscal-year, reference, currency and status filters, plus the footer settings and free filter it
 * inherits from ActionFooterModel. The handler passes all of them in one call to
 * DocumentRepository.GetArticlesActionAsync and wraps what comes back in a BaseCommandResponse.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.Article;
using RENNOTIA.Valtelix.Application.Enums.Accounting;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.Article.Queries;

/// <summary>
/// Every nullable filter left null is skipped, so an empty query applies only the footer settings.
/// </summary>
public class GetAllArticleActionQuery : ActionFooterModel, IRequest<BaseCommandResponse<ArticleActionDto>>
{
    public long? GroupAccountCode { get; set; }
    public long? LedgerAccountCode { get; set; }
    /// <summary>
    /// Unlike the single account codes, this is a list and is forwarded as given, with no null
    /// check here.
    /// </summary>
    public IEnumerable<long> SubsidiaryAccountCodes { get; set; }
    public long? DetailAccountCode { get; set; }
    public long? CostCenterAccountCode { get; set; }
    public long? ProjectAccountCode { get; set; }
    /// <summary>
    /// From/To pairs form ranges; each bound is nullable, so one side of a range can be set without
    /// the other.
    /// </summary>
    public DateTime? FromDate { get; set; }
    public DateTime? ToDate { get; set; }
    public long? FromNumber { get; set; }
    public long? ToNumber { get; set; }
    public short? FromFiscalYear { get; set; }
    public short? ToFiscalYear { get; set; }
    public long? ReferenceDocumentCode { get; set; }
    public bool? HasReferenceDocument { get; set; }
    public long? CurrencyTypeCode { get; set; }
    public bool? IsFinalized { get; set; }
    /// <summary>
    /// Same three-state meaning as the statement line query: null means no filter on link state.
    /// </summary>
    public bool? HasBankDiscrepancyLink { get; set; }
    public bool? IsSettled { get; set; }
    public IEnumerable<AccDocumentType> Types { get; set; }
    public string SelectionCriteria { get; set; }
}

internal sealed class GetAllArticleActionQueryHandler(IUnitOfWorkContext unitOfWorkContext) : IRequestHandler<GetAllArticleActionQuery, BaseCommandResponse<ArticleActionDto>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext = unitOfWorkContext;

    /// <summary>
    /// The argument order must match GetArticlesActionAsync exactly. The sixth position is always
    /// null, so that repository parameter is never filled from this query.
    /// </summary>
    public async Task<BaseCommandResponse<ArticleActionDto>> Handle(GetAllArticleActionQuery request, CancellationToken cancellationToken)
    {
        // The same selection as the article list, so the footer totals its rows.
        var result = await _unitOfWorkContext.GetUnitOfWork().DocumentRepository.GetArticlesActionAsync(
            request.ActionFooter, request.FromFiscalYear, request.ToFiscalYear, request.Types, request.SubsidiaryAccountCodes,
            null, request.FromNumber, request.ToNumber, request.FromDate, request.ToDate,
            request.GroupAccountCode, request.LedgerAccountCode, request.DetailAccountCode,
            request.CostCenterAccountCode, request.ProjectAccountCode, request.ReferenceDocumentCode,
            request.HasReferenceDocument, request.CurrencyTypeCode, request.IsFinalized,
            request.HasBankDiscrepancyLink, request.IsSettled, request.SelectionCriteria, request.Filter);

        // No success check is made: whatever the repository returns, null included, becomes Data.
        return new BaseCommandResponse<ArticleActionDto> { Data = result };
    }
}
