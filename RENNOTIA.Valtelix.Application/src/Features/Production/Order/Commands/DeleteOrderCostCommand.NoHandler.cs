/*
 * Request to delete one cost line, identified by its order serial and cost code.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Production.Order.Commands;

public class DeleteOrderCostCommand : IRequest<BaseCommandResponse<bool>>
{
    public long OrderSerial { get; set; }
    public long Code { get; set; }
}
