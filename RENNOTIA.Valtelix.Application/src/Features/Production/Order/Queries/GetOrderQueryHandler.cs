/*
 * Loads a single order header by serial and fills in its converted registration date when the
 * order exists and has one.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Production.Order;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Production.Order.Queries;

public class GetOrderQuery : IRequest<BaseCommandResponse<OrderHeaderDto>>
{
    public long Serial { get; set; }
}


internal sealed class GetOrderQueryHandler : IRequestHandler<GetOrderQuery, BaseCommandResponse<OrderHeaderDto>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetOrderQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<OrderHeaderDto>> Handle(GetOrderQuery request, CancellationToken cancellationToken)
    {
        IUnitOfWork unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        var orderDto = await unitOfWork.OrderRepository.GetAsync(request.Serial);
        // A null result from GetAsync, such as for an unknown serial, skips the conversion.
        if (orderDto is not null)
            orderDto.RegDateLocal = orderDto.RegDate?.GetSystemDate();
        // Data is null when no order was found, so callers must check it rather than expect an
        // error.
        return new BaseCommandResponse<OrderHeaderDto> { Data = orderDto };
    }
}
