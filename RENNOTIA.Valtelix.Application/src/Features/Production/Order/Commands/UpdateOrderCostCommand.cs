/*
 * MediatR update command for an order cost. It reuses the fields of OrderCostParamDto, adds the
 * Code of the cost line to change, and returns a bool response.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Production.Order;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Production.OrderAggregate;

namespace RENNOTIA.Valtelix.Application.Features.Production.Order.Commands;

public class UpdateOrderCostCommand : OrderCostParamDto, IRequest<BaseCommandResponse<bool>>
{
    public long Code { get; set; }
}
