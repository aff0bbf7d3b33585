/*
 * Returns the codes of orders that have no courier assignment, optionally limited to a date range.
 * Both dates are passed straight to the courier repository, and the resulting list is wrapped as
 * the response Data.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Courier.Queries;


public class GetUnassignOrderQuery : IRequest<BaseCommandResponse<List<long>>>
{
    /// <summary>
    /// Optional bounds: null values are passed through unchanged, and the repository decides what
    /// an open bound means.
    /// </summary>
    public DateTime? StartDate { get; set; }
    public DateTime? EndDate { get; set; }
}

internal sealed class GetUnassignOrderQueryHandler : IRequestHandler<GetUnassignOrderQuery, BaseCommandResponse<List<long>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetUnassignOrderQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<List<long>>> Handle(GetUnassignOrderQuery request, CancellationToken cancellationToken)
    {


            // The list is returned as-is, with no further filtering or sorting in the handler.
            var result = await _unitOfWorkContext.GetUnitOfWork().CourierRepository.GetUnassignedOrdersAsync(request.StartDate, request.EndDate);
            return new BaseCommandResponse<List<long>>() { Data = result };
     }
}
