using RENNOTIA.Valtelix.Application.DTOs.Production.Order;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;

namespace RENNOTIA.Valtelix.Application.Features.Production.Order.Commands;

/// <summary>
/// Command to create a new production order cost.
/// </summary>
public class CreateOrderCostCommand : OrderCostParamDto, IRequest<BaseCommandResponse<long>>;
