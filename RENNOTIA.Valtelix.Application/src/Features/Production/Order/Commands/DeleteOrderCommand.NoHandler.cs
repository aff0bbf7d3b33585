/*
 * Request to delete one order, identified by serial.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Production.Order.Commands;

public class DeleteOrderCommand: IRequest<BaseCommandResponse<bool>>
{
    public long Serial { get; set; }
}
