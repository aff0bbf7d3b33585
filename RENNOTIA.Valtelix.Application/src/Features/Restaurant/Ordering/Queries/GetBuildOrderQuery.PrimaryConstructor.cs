/*
 * Sends an order-building request to the reserve, basket or factor builder, or returns it
 * unchanged, choosing by ReserveCode, BasketMode and FactorCode in OrderData. Each builder is a
 * separate mediator request that receives the same OrderData object.
 */
namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Ordering.Queries;

public class GetBuildOrderQuery : IRequest<BaseCommandResponse<Order>>
{
    public Order OrderData { get; set; } = default!;
}

internal sealed class GetBuildOrderQueryHandler(IMediator _mediator) : IRequestHandler<GetBuildOrderQuery, BaseCommandResponse<Order>>
{
    public async Task<BaseCommandResponse<Models.Order>> Handle(GetBuildOrderQuery request, CancellationToken cancellationToken)
    {
        // Reserve takes priority: a non-zero ReserveCode outside basket mode goes to the reserve
        // builder whatever the FactorCode is.
        if (request.OrderData.ReserveCode != 0 && request.OrderData.BasketMode == false)
        {
            return await BuildReserveOrderAsync(request);
        }

        // A FactorCode of -1 or 0 means there is no saved invoice. Outside basket mode the data is
        // echoed back, while in basket mode it falls through to the basket builder.
        if (request.OrderData.FactorCode == -1 || request.OrderData.FactorCode == 0)
        {
            if (request.OrderData.BasketMode == false)
            {
                return BuildEmptyOrderResponse(request);
            }
        }

        if (request.OrderData.BasketMode)
        {
            return await BuildBasketOrderAsync(request);
        }

        // Reaching here means basket mode is off and FactorCode is neither -1 nor 0, so the saved
        // invoice is loaded.
        return await BuildFactorOrderAsync(request);
    }

    private async Task<BaseCommandResponse<Models.Order>> BuildBasketOrderAsync(GetBuildOrderQuery request)
    {
        return await _mediator.Send(new GetBuildBasketOrderQuery { OrderData = request.OrderData });
    }

    private async Task<BaseCommandResponse<Models.Order>> BuildFactorOrderAsync(GetBuildOrderQuery request)
    {
        return await _mediator.Send(new GetBuildFactorOrderQuery { OrderData = request.OrderData });
    }

    private async Task<BaseCommandResponse<Models.Order>> BuildReserveOrderAsync(GetBuildOrderQuery request)
    {
        return await _mediator.Send(new GetBuildReserveOrderQuery { OrderData = request.OrderData });
    }

    private BaseCommandResponse<Models.Order> BuildEmptyOrderResponse(GetBuildOrderQuery request)
    {
        return new BaseCommandResponse<Models.Order>
        {
            Data = request.OrderData
        };
    }
}
