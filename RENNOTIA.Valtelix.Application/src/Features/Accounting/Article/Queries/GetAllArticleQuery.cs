/*
 * Carries the filters for a paged list of voucher line items, with Filter, Sort and PageNo taken
 * from the FilterModel base class. MediatR routes the request to the handler. The handler takes a
 * unit of work from the injected context and passes the request's values, in order, to
 * DocumentRepository.GetArticlesAsync. It then wraps the returned ResultSet in a
 * BaseCommandResponse. The handler adds no logic of its own beyond that.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.Account;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.Article;
using RENNOTIA.Valtelix.Application.Enums.Accounting;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.Article.Queries
{
    /// <summary>
    /// Request for a paged list of voucher line items. Every filter is nullable; its handler is not
    /// shown here, so how a null filter is treated is not stated by this file.
    /// </summary>
    public class GetAllArticleQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<ArticleDto>>>
    {
        public long? GroupAccountCode { get; set; }
        public long? LedgerAccountCode { get; set; }
        /// <summary>
        /// A collection rather than one code, so several subsidiary accounts can be asked for in
        /// one request, unlike the other account levels.
        /// </summary>
        public IEnumerable<long>? SubsidiaryAccountCodes { get; set; }
        public long? DetailAccountCode { get; set; }
        public long? CostCenterAccountCode { get; set; }
        public long? ProjectAccountCode { get; set; }
        /// <summary>
        /// The date bounds reach the repository unchanged; the handler does no calendar conversion
        /// on them.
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
        public bool? HasBankDiscrepancyLink { get; set; }
        public bool? IsSettled { get; set; }
        /// <summary>
        /// Document types to match, given as AccDocumentType values; several can be sent at once.
        /// </summary>
        public IEnumerable<AccDocumentType>? Types { get; set; }
        /// <summary>
        /// Not nullable, so an omitted value binds as false.
        /// </summary>
        public bool LoadPreviousBalance { get; set; }
        public string? SelectionCriteria { get; set; }
        public string? States { get; set; }
        /// <summary>
        /// Not nullable, so an omitted value binds as zero.
        /// </summary>
        public int GroupedCommercialBook { get; set; }
    }


    internal sealed class GetAllArticleQueryHandler : IRequestHandler<GetAllArticleQuery, BaseCommandResponse<ResultSet<ArticleDto>>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;

        /// <summary>
        /// The unit of work is not stored; a fresh one is asked of the context on each Handle call.
        /// </summary>
        public GetAllArticleQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
        }

        public async Task<BaseCommandResponse<ResultSet<ArticleDto>>> Handle(GetAllArticleQuery request, CancellationToken cancellationToken)
        {
            // Every argument is positional, so this order must match GetArticlesAsync's parameter
            // order exactly; swapping two values of the same type, such as FromNumber and
            // ToNumber, would still compile. The literal null fills the fifth parameter, for which
            // this request has no field.
            var result = await _unitOfWorkContext.GetUnitOfWork().DocumentRepository.GetArticlesAsync(
                request.FromFiscalYear, request.ToFiscalYear, request.Types, request.SubsidiaryAccountCodes,
                null, request.FromNumber, request.ToNumber, request.FromDate, request.ToDate,
                request.GroupAccountCode, request.LedgerAccountCode, request.DetailAccountCode,
                request.CostCenterAccountCode, request.ProjectAccountCode, request.ReferenceDocumentCode,
                request.HasReferenceDocument, request.CurrencyTypeCode, request.IsFinalized,
                request.HasBankDiscrepancyLink, request.LoadPreviousBalance, request.IsSettled,
                request.SelectionCriteria, request.States, request.GroupedCommercialBook,
                request.Filter, request.Sort, request.PageNo);

            // Only Data is set, so the response's other members keep their defaults.
            return new BaseCommandResponse<ResultSet<ArticleDto>> { Data = result };
        }
    }
}
