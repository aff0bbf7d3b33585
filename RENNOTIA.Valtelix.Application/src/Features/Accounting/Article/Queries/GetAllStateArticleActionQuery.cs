/*
 * Answers a MediatR request for article action data by passing the document number, note flag and
 * selection criteria, plus the action footer and filter inherited from ActionFooterModel, straight
 * to the document repository. It then wraps the returned ArticleActionDto in a
 * BaseCommandResponse, with no validation or transformation of its own.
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
    public class GetAllStateArticleActionQuery : ActionFooterModel, IRequest<BaseCommandResponse<ArticleActionDto>>
    {
        /// <summary>
        /// Optional, like the two properties below; null is forwarded to the repository unchanged.
        /// </summary>
        public long? DocumentNumber { get; set; }
        public bool? IsNoteDocument { get; set; }
        public string? SelectionCriteria { get; set; }
    }

    internal sealed class GetAllStateArticleActionQueryHandler : IRequestHandler<GetAllStateArticleActionQuery, BaseCommandResponse<ArticleActionDto>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        public GetAllStateArticleActionQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
        }

        public async Task<BaseCommandResponse<ArticleActionDto>> Handle(GetAllStateArticleActionQuery request, CancellationToken cancellationToken)
        {
            // A unit of work is fetched from the context on every call rather than held in a
            // field.
            var result = await _unitOfWorkContext.GetUnitOfWork().DocumentRepository.GetAllStateArticlesActionAsync(
                request.ActionFooter, request.DocumentNumber, request.IsNoteDocument, request.SelectionCriteria, request.Filter
                );

            return new BaseCommandResponse<ArticleActionDto>
            {
                Data = result
            };
        }
    }
}
