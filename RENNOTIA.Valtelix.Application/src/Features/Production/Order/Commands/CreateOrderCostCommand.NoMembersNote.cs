/*
 * Request to add a cost line to an order. Its fields come from OrderCostParamDto.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.Production.Order;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Production.Order.Commands;
public class CreateOrderCostCommand : OrderCostParamDto, IRequest<BaseCommandResponse<long>>;
