using MediatR;
using RENNOTIA.Valtelix.Application.Responses;
namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Ordering.Queries;

internal sealed partial class GetSelectedOrdersForMergeQueryHandler : IRequestHandler<GetSelectedOrdersForMergeQuery, BaseCommandResponse<IEnumerable<OrderingInvoiceDto>>>
{
    private readonly IMediator _mediator;
}
