using MediatR;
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
}
