/*
 * Serves a MediatR query that returns one page of articles from the closing documents of the
 * logged-in user's current year. The handler reads that year from the token helper's login info
 * and asks a unit of work's document repository for Closing articles. It forwards the request's
 * filter, sort and page number, and wraps the repository's result set in the response's Data.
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
    /// Paged closing-document articles; filter, sort and page come from FilterModel.
    /// </summary>
    public class ClosingDocumentQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<ArticleDto>>>
    {
    }

    internal sealed class ClosingDocumentQueryHandler(IUnitOfWorkContext unitOfWorkContext, ITokenHelper tokenHelper) : IRequestHandler<ClosingDocumentQuery, BaseCommandResponse<ResultSet<ArticleDto>>>
    {
        public async Task<BaseCommandResponse<ResultSet<ArticleDto>>> Handle(ClosingDocumentQuery request, CancellationToken cancellationToken)
        {
            // The articles of the current fiscal year's closing documents.
            var fiscalYear = tokenHelper.LoginInfo!.CurrentYear.ToShort();
            // The converted year fills both leading arguments, and the type list holds only
            // Closing, so opening documents are left out of the page.
            var result = await unitOfWorkContext.GetUnitOfWork().DocumentRepository.GetArticlesAsync(
                fiscalYear, fiscalYear, types: [AccDocumentType.Closing],
                filter: request.Filter, sort: request.Sort, pageNo: request.PageNo);

            // No error or message is set here, so the repository's result, whatever it holds, goes
            // straight back to the caller.
            return new BaseCommandResponse<ResultSet<ArticleDto>> { Data = result };
        }
    }
}
