using MediatR;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.Account.Params;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.Article.Queries
{
    /// <summary>
    /// Request for a single count of line items matching the account parameters.
    /// </summary>
    public class GetArticleCountQuery : IRequest<BaseCommandResponse<long>>
    {
        public AccountParamDto Account { get; set; }
    }

}
