/*
 * Returns one page of articles for a document, wrapped in a BaseCommandResponse. The handler
 * passes the document number, note flag and selection criteria to the document repository, along
 * with the filter, sort and page number inherited from FilterModel. It then walks the returned
 * page, sets each article's DocumentDateLocal from its DocumentDate through GetSystemDate, and
 * returns the page.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Responses;
using System;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.Article;
using RENNOTIA.Valtelix.Application.Models;
using AutoMapper;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using Utils;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Accounting;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.Article.Queries
{
    public class GetAllStateArticleQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<ArticleDto>>>
    {
        public long? DocumentNumber { get; set; }
        public bool? IsNoteDocument { get; set; }
        public string? SelectionCriteria { get; set; }
    }

    internal sealed class GetAllStateArticleQueryHandler : IRequestHandler<GetAllStateArticleQuery, BaseCommandResponse<ResultSet<ArticleDto>>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        private readonly ITokenHelper _tokenHelper;
        public GetAllStateArticleQueryHandler(IUnitOfWorkContext unitOfWorkContext, ITokenHelper tokenHelper)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _tokenHelper = tokenHelper;
        }

        public async Task<BaseCommandResponse<ResultSet<ArticleDto>>> Handle(GetAllStateArticleQuery request, CancellationToken cancellationToken)
        {
            // Unlike the action query, no action footer is passed, and sort and page number follow
            // the filter.
            var result = await _unitOfWorkContext.GetUnitOfWork().DocumentRepository.GetAllStateArticlesAsync(
                 request.DocumentNumber, request.IsNoteDocument, request.SelectionCriteria, request.Filter, request.Sort, request.PageNo
                );

            // Runs after paging, so only items on the returned page get DocumentDateLocal; the
            // same ResultSet object is then returned as Data.
            foreach (var item in result.Result)
            {
                item.DocumentDateLocal = item.DocumentDate.GetSystemDate();
            }

            return new BaseCommandResponse<ResultSet<ArticleDto>>
            {
                Data = result
            };
        }
    }
}
