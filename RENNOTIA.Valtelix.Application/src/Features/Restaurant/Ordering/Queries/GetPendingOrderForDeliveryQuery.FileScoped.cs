/*
 * Returns the long identifiers of orders that are pending delivery. The optional start and end
 * dates go unchanged to the ordering repository, and its result is wrapped in a
 * BaseCommandResponse.
 */
namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Ordering.Queries;

public class GetPendingOrderForDeliveryQuery : IRequest<BaseCommandResponse<IEnumerable<long>>>
{
    public DateTime? StartDate { get; set; }
    public DateTime? EndDate { get; set; }
}

internal sealed class GetPendingOrderForDeliveryQueryHandler : IRequestHandler<GetPendingOrderForDeliveryQuery, BaseCommandResponse<IEnumerable<long>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetPendingOrderForDeliveryQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }
    public async Task<BaseCommandResponse<IEnumerable<long>>> Handle(GetPendingOrderForDeliveryQuery request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        // Null dates are passed on as null; any default range is left to the repository.
        var result = await unitOfWork.OrderingRepository.GetPendingOrdersForDelivery(request.StartDate, request.EndDate);
        return new BaseCommandResponse<IEnumerable<long>>
        {
            Data = result
        };
    }
}
