/*
 * Counts the articles posted to one account. The request's AccountParamDto is turned into an
 * Account value object and passed to the document repository, and the count comes back as a long
 * inside a BaseCommandResponse.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.Account.Params;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.Article.Queries
{
    public class GetArticleCountQuery : IRequest<BaseCommandResponse<long>>
    {
        /// <summary>
        /// Must be set: the handler reads its four codes directly, so a null Account throws before
        /// the repository is called.
        /// </summary>
        public AccountParamDto Account { get; set; }
    }


    internal sealed class GetArticleCountQueryHandler : IRequestHandler<GetArticleCountQuery, BaseCommandResponse<long>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;

        public GetArticleCountQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
        }

        public async Task<BaseCommandResponse<long>> Handle(GetArticleCountQuery request, CancellationToken cancellationToken)
        {
            // The articles posted to the account, at each of its levels that the request names.
            var account = new Domain.ValueObjects.Account(request.Account.SubsidiaryCode, request.Account.DetailCode,
                request.Account.CostCenterCode, request.Account.ProjectCode);
            var count = await _unitOfWorkContext.GetUnitOfWork().DocumentRepository.GetArticleCountAsync(account);

            // The repository's count is returned unchanged, so zero is passed through as is.
            return new BaseCommandResponse<long> { Data = count };
        }
    }
}
