/*
 * Defines the query that carries an Order to the reserve builder, which the dispatcher uses for a
 * nonzero ReserveCode outside basket mode.
 */
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.Features.Restaurant.Ordering.Queries;
using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.Sale.ShopInvoice;
using RENNOTIA.Valtelix.Application.Enums;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Ordering.Queries;

public class GetBuildReserveOrderQuery : IRequest<BaseCommandResponse<Order>>
{
    public Order OrderData { get; set; }
    
}
