/*
 * Serves a MediatR query that returns one page of articles from the opening documents of the
 * logged-in user's current year. The handler takes that year from the token helper's login info
 * and calls the document repository with the Opening type only. The request's filter, sort and
 * page number go through as given, and the resulting set is wrapped in the response's Data.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Enums.Accounting;
using Utils;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.Article;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.EndYearOperation.Queries
{
    /// <summary>
    /// Paged opening-document articles; filter, sort and page come from FilterModel.
    /// </summary>
    public class OpeningDocumentQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<ArticleDto>>>
    {
    }

    internal sealed class OpeningDocumentQueryHandler(IUnitOfWorkContext unitOfWorkContext, ITokenHelper tokenHelper) : IRequestHandler<OpeningDocumentQuery, BaseCommandResponse<ResultSet<ArticleDto>>>
    {
        public async Task<BaseCommandResponse<ResultSet<ArticleDto>>> Handle(OpeningDocumentQuery request, CancellationToken cancellationToken)
        {
            // The articles of the current fiscal year's opening documents.
            var fiscalYear = tokenHelper.LoginInfo!.CurrentYear.ToShort();
            // The same year is passed for both leading arguments, matching the closing-document
            // query except for the document type.
            var result = await unitOfWorkContext.GetUnitOfWork().DocumentRepository.GetArticlesAsync(
                fiscalYear, fiscalYear, types: [AccDocumentType.Opening],
                filter: request.Filter, sort: request.Sort, pageNo: request.PageNo);

            return new BaseCommandResponse<ResultSet<ArticleDto>> { Data = result };
        }
    }
}
