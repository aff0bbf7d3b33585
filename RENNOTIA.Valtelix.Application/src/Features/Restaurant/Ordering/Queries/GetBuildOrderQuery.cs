/*
 * Routes an order-building request to the reserve, basket or factor builder, or echoes the input
 * back, based on ReserveCode, FactorCode and BasketMode. Each builder is a separate MediatR query,
 * and its response is returned unchanged.
 */
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.Enums;
using RENNOTIA.Valtelix.Application.Features.Restaurant.Ordering.Queries;
using MediatR;


namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Ordering.Queries;

public class GetBuildOrderQuery : IRequest<BaseCommandResponse<Order>>
{
    public Order OrderData { get; set; }
    
}

internal sealed class GetBuildOrderQueryHandler : IRequestHandler<GetBuildOrderQuery, BaseCommandResponse<Order>>
{
    private readonly IMediator _mediator;


    public GetBuildOrderQueryHandler(IMediator _mediator)
    {
        this._mediator = _mediator;
    }

    public async Task<BaseCommandResponse<Order>> Handle(GetBuildOrderQuery request, CancellationToken cancellationToken)
    {

        // The order of checks matters: a nonzero ReserveCode wins over any FactorCode, so
        // ReserveCode 5 with FactorCode 0 goes to the reserve builder. BasketMode skips both of
        // the first two checks.
        if (request.OrderData.ReserveCode != 0 &&  !request.OrderData.BasketMode)
        {
            return await BuildReserveOrderAsync(request);
        }

        // With FactorCode 0 or -1 and no basket, nothing is fetched and the input order is
        // returned as is.
        if (request.OrderData.FactorCode is 0 or -1 && !request.OrderData.BasketMode)
        {
            return BuildEmptyOrderResponse(request);
        }

        if (request.OrderData.BasketMode)
        {
            return await BuildBasketOrderAsync(request);
        }
        // Reached only with BasketMode off, ReserveCode 0 and a FactorCode other than 0 or -1.
        return await BuildFactorOrderAsync(request);
    }

    private async Task<BaseCommandResponse<Order>> BuildBasketOrderAsync(GetBuildOrderQuery request)
    {
        return await _mediator.Send(new GetBuildBasketOrderQuery
        {
            OrderData = request.OrderData
        });
    }

    private async Task<BaseCommandResponse<Order>> BuildFactorOrderAsync(GetBuildOrderQuery request)
    {
        return await _mediator.Send(new GetBuildFactorOrderQuery
        {
            OrderData = request.OrderData
        });
    }

    private async Task<BaseCommandResponse<Order>> BuildReserveOrderAsync(GetBuildOrderQuery request)
    {
        return await _mediator.Send(new GetBuildReserveOrderQuery
        {
            OrderData = request.OrderData
        });
    }

    private BaseCommandResponse<Order> BuildEmptyOrderResponse(GetBuildOrderQuery request)
    {
        return new BaseCommandResponse<Order>
        {
            Data = request.OrderData
        };
    }
}
