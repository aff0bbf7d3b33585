/*
 * Declares the request for settled articles. It carries a debit or credit type, an article code
 * and selection criteria, plus the filter, sort and page fields inherited from FilterModel.
 */
using AutoMapper;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.Article;
using RENNOTIA.Valtelix.Application.Enums.Accounting;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.Article.Queries
{
    public class GetSettledArticlesQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<ArticleDto>>>
    {
        public DebitCreditType ArticleType { get; set; }
        public long ArticleCode { get; set; }
        public string? SelectionCriteria { get; set; }
    }
}
