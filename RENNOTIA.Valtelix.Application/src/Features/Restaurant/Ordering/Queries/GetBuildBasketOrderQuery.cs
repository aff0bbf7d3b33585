/*
 * MediatR request that carries an Order and expects a BaseCommandResponse wrapping an Order.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Ordering.Queries
{
    public class GetBuildBasketOrderQuery : IRequest<BaseCommandResponse<Order>>
    {
        /// <summary>
        /// Stays null unless the sender sets it; nothing here checks it.
        /// </summary>
        public Order OrderData { get; set; }
    }
}
