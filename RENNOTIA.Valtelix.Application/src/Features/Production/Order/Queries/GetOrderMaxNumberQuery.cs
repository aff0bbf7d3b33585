/*
 * Answers a request that has no parameters with the highest order number reported by the order
 * repository's GetMaxNumberAsync. The result is wrapped in a response without further processing.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Production.Order.Queries
{
    public class GetOrderMaxNumberQuery : IRequest<BaseCommandResponse<long>>
    {
        /// <summary>
        /// An explicit empty constructor; the request carries no data.
        /// </summary>
        public GetOrderMaxNumberQuery()
        {
        }
    }

    internal sealed class GetOrderMaxNumberQueryHandler : IRequestHandler<GetOrderMaxNumberQuery, BaseCommandResponse<long>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;

        public GetOrderMaxNumberQueryHandler( IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
        }

        public async Task<BaseCommandResponse<long>> Handle(GetOrderMaxNumberQuery request, CancellationToken cancellationToken)
        {
            // No year or filter is passed, so the maximum is whatever the repository computes over
            // its own scope.
            var result = await _unitOfWorkContext.GetUnitOfWork().OrderRepository.GetMaxNumberAsync();
                        
            return new BaseCommandResponse<long>
            {
                Data = result
            };
        }
    }
}
