/*
 * Request to move an ordering, given by its code, to the table given by the destination table
 * code.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Ordering.Commands;

public class TransferTableOrderingCommand : IRequest<BaseCommandResponse<bool>> {
    public long OrderingCode { get; set; } // سفارش
    public short DestinationTableCode { get; set; } // میز مقصد
}
