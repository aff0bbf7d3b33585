/*
 * Declares a MediatR request for per-account turnover, answered with a ResultSet of
 * ArticleTurnoverDto inside a BaseCommandResponse, and holding only nullable filter values.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Responses;
using System;
using System.Collections.Generic;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.Article;
using RENNOTIA.Valtelix.Application.Enums.Accounting;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.Article.Queries
{
    /// <summary>
    /// Request for per-account turnover. Its filters match GetAllArticleQuery minus
    /// reference-document, bank, balance and grouping options, and it has no paging base class.
    /// </summary>
    public class GetArticleTurnoverQuery : IRequest<BaseCommandResponse<ResultSet<ArticleTurnoverDto>>>
    {
        public long? GroupAccountCode { get; set; }
        public long? LedgerAccountCode { get; set; }
        /// <summary>
        /// A collection, so several subsidiary accounts can be named in one request.
        /// </summary>
        public IEnumerable<long>? SubsidiaryAccountCodes { get; set; }
        public long? DetailAccountCode { get; set; }
        public long? CostCenterAccountCode { get; set; }
        public long? ProjectAccountCode { get; set; }
        public DateTime? FromDate { get; set; }
        public DateTime? ToDate { get; set; }
        public long? FromNumber { get; set; }
        public long? ToNumber { get; set; }
        /// <summary>
        /// Fiscal years are short values, while document numbers above are long.
        /// </summary>
        public short? FromFiscalYear { get; set; }
        public short? ToFiscalYear { get; set; }
        public long? CurrencyTypeCode { get; set; }
        public bool? IsFinalized { get; set; }
        public bool? IsSettled { get; set; }
        /// <summary>
        /// Several document types can be sent, as AccDocumentType values.
        /// </summary>
        public IEnumerable<AccDocumentType>? Types { get; set; }
    }
}
