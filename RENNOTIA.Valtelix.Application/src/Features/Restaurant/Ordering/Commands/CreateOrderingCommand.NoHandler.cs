/*
 * Create-order request reusing OrderingParamDto's fields, answered with a long-typed command
 * response.
 */
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Ordering;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Ordering.Commands;

public class CreateOrderingCommand : OrderingParamDto, IRequest<BaseCommandResponse<long>>
{
}
