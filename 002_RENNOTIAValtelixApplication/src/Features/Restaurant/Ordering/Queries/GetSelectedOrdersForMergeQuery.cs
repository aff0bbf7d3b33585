using MediatR;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Ordering;
namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Ordering.Queries;

internal sealed partial class GetSelectedOrdersForMergeQueryHandler : IRequestHandler<GetSelectedOrdersForMergeQuery, BaseCommandResponse<IEnumerable<OrderingInvoiceDto>>>
{
    private readonly IMediator _mediator;
}
