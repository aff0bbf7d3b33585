using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Ordering;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Ordering.Commands;

/// <summary>
/// The request carries the ordering fields inherited from OrderingParamDto, and its response data
/// is a long.
/// </summary>
public class CreateOrderingCommand : OrderingParamDto, IRequest<BaseCommandResponse<long>>
{

}
