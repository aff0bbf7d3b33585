/*
 * Reads the highest group account code from the repository and returns it in a response. The query
 * takes no parameters.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.GroupAccount.Queries
{
    public class GetGroupAccountMaxCodeQuery : IRequest<BaseCommandResponse<long>>
    {
    }


    internal sealed class GetGroupAccountMaxCodeQueryHandler : IRequestHandler<GetGroupAccountMaxCodeQuery, BaseCommandResponse<long>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;

        public GetGroupAccountMaxCodeQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
        }


        public async Task<BaseCommandResponse<long>> Handle(GetGroupAccountMaxCodeQuery request, CancellationToken cancellationToken)
        {
            // The value is passed through unchanged. No increment is applied here, so a caller
            // that needs a new code must derive it from this value itself.
            var result = await _unitOfWorkContext.GetUnitOfWork().GroupAccountRepository.GetMaxCodeAsync();

            return new BaseCommandResponse<long>()
            {
                Data = result
            };
        }
    }
}
