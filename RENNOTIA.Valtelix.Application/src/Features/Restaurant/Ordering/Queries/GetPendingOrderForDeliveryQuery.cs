/*
 * Returns the identifiers of orders that the ordering repository reports as pending delivery
 * within an optional date window. The handler passes both dates, which may be null, straight to
 * the repository and returns the resulting list in a response without further filtering or checks.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Ordering.Queries
{
    public class GetPendingOrderForDeliveryQuery : IRequest<BaseCommandResponse<IEnumerable<long>>>
    {
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
    }
    internal sealed class GetPendingOrderForDeliveryQueryHandler : IRequestHandler<GetPendingOrderForDeliveryQuery, BaseCommandResponse<IEnumerable<long>>>
    {
        private readonly IUnitOfWorkContext unitOfWorkContext;

        public GetPendingOrderForDeliveryQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            this.unitOfWorkContext = unitOfWorkContext;
        }

        public async Task<BaseCommandResponse<IEnumerable<long>>> Handle(GetPendingOrderForDeliveryQuery request, CancellationToken cancellationToken)
        {
            IUnitOfWork unitOfWork = unitOfWorkContext.GetUnitOfWork();
            // Null dates are not replaced here; the repository decides how an open start or end is
            // treated.
            var result = await unitOfWork.OrderingRepository.GetPendingOrdersForDelivery(request.StartDate, request.EndDate);
            return new BaseCommandResponse<IEnumerable<long>>
            {
                Data = result,
            };
        }
    }
}
