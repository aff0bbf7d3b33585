/*
 * Wraps one Order as a request whose answer is an Order that may be null.
 */
using RENNOTIA.Valtelix.Application.Models;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Ordering.Queries;

public class GetBuildBasketOrderQuery : IRequest<BaseCommandResponse<Order?>>
{
    public Order OrderData { get; set; }
}
