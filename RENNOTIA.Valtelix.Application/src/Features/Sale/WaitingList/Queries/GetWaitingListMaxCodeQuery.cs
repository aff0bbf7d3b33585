/*
 * Asks the waiting-list repository for its highest code and wraps the value in a response. The
 * query carries no parameters.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Sale.WaitingList.Queries
{

    /// <summary>
    /// Has no properties because the lookup needs no input.
    /// </summary>
    public class GetWaitingListMaxCodeQuery : IRequest<BaseCommandResponse<long>>
    {
    }

    internal sealed class GetWaitingListMaxCodeQueryHandler : IRequestHandler<GetWaitingListMaxCodeQuery, BaseCommandResponse<long>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;

        public GetWaitingListMaxCodeQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
        }

        public async Task<BaseCommandResponse<long>> Handle(GetWaitingListMaxCodeQuery request, CancellationToken cancellationToken)
        {
            // The value is passed through unchanged. Any handling of an empty table is left to the
            // repository.
            var resultSet = await _unitOfWorkContext.GetUnitOfWork().WaitingListRepository.GetMaxCodeAsync();

            return new BaseCommandResponse<long> { Data = resultSet };
        }
    }
}
