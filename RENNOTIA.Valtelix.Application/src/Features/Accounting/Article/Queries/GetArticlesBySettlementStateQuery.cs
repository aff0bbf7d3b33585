/*
 * Lists debit or credit articles by settlement state, four account levels, a date range and an
 * amount, returning one page in an ArticleSettledResultSet. The handler converts the two local
 * date strings with GetSystemDate and adds the current year from the caller's login info. It
 * forwards these with the inherited filter, sort and page number to the document repository.
 * Afterwards it sets DocumentDateLocal on each returned article from its DocumentDate.
 */
using AutoMapper;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.Article;
using RENNOTIA.Valtelix.Application.Enums.Accounting;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.Article.Queries
{
    public class GetArticlesBySettlementStateQuery : FilterModel, IRequest<BaseCommandResponse<ArticleSettledResultSet>>
    {
        public DebitCreditType ArticleType { get; set; }
        /// <summary>
        /// Nullable like the account codes, dates and amount; null values are forwarded to the
        /// repository, not replaced with defaults here.
        /// </summary>
        public bool? IsSettled { get; set; }
        public long? SubsidiaryAccountCode { get; set; }
        public long? DetailAccountCode { get; set; }
        public long? CostCenterAccountCode { get; set; }
        public long? ProjectAccountCode { get; set; }
        public string? FromDateLocal { get; set; }
        public string? ToDateLocal { get; set; }
        public decimal? Amount { get; set; }
        public string? SelectionCriteria { get; set; }
    }

    internal sealed class GetArticlesBySettlementStateQueryHandler : IRequestHandler<GetArticlesBySettlementStateQuery, BaseCommandResponse<ArticleSettledResultSet>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        private readonly ITokenHelper _tokenHelper;

        public GetArticlesBySettlementStateQueryHandler(IUnitOfWorkContext unitOfWorkContext, ITokenHelper tokenHelper)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _tokenHelper = tokenHelper;
        }

        public async Task<BaseCommandResponse<ArticleSettledResultSet>> Handle(GetArticlesBySettlementStateQuery request, CancellationToken cancellationToken)
        {
            var result = await _unitOfWorkContext.GetUnitOfWork().DocumentRepository.GetArticlesBySettlementStateAsync
                (request.ArticleType, request.IsSettled, request.SubsidiaryAccountCode, request.DetailAccountCode, request.CostCenterAccountCode, request.ProjectAccountCode,
                    request.FromDateLocal.GetSystemDate(), request.ToDateLocal.GetSystemDate(), request.Amount, _tokenHelper.LoginInfo.CurrentYear.ToShort(-1),
                    request.SelectionCriteria, request.Filter, request.Sort, request.PageNo);

            // Same date fill as the other article list queries, applied only to the returned page.
            foreach (var item in result.Result)
            {
                item.DocumentDateLocal = item.DocumentDate.GetSystemDate();
            }

            return new BaseCommandResponse<ArticleSettledResultSet>()
            {
                Data = result
            };
        }
    }

}
