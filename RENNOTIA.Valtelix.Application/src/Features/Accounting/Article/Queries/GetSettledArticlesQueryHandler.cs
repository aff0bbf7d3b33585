/*
 * Fetches one page of settled articles for an article code and type through the document
 * repository and returns it in a response. Selection criteria, filter, sort and page number are
 * passed straight on, and each row then gets its local date filled before the set is wrapped.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.Article;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.Article.Queries;

/// <summary>
/// Keeps no state of its own besides the unit-of-work context it is given.
/// </summary>
internal sealed class GetSettledArticlesQueryHandler(
    IUnitOfWorkContext unitOfWorkContext) : IRequestHandler<GetSettledArticlesQuery, BaseCommandResponse<ResultSet<ArticleDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext = unitOfWorkContext;

    public async Task<BaseCommandResponse<ResultSet<ArticleDto>>> Handle(GetSettledArticlesQuery request,
        CancellationToken cancellationToken)
    {
        // Paging and filtering are decided entirely by this repository call, and the cancellation
        // token is not forwarded to it.
        var result = await _unitOfWorkContext.GetUnitOfWork()
            .DocumentRepository
            .GetSettledArticlesAsync(request.ArticleCode,
                request.ArticleType,
                request.SelectionCriteria,
                request.Filter,
                request.Sort,
                request.PageNo);

        // Fills DocumentDateLocal from DocumentDate on every row of the returned page, so callers
        // get the system-format date next to the stored one.
        result.Result.ToList().ForEach(d => d.DocumentDateLocal = d.DocumentDate.GetSystemDate());

        return new BaseCommandResponse<ResultSet<ArticleDto>>() { Data = result };
    }
}
