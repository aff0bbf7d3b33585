/*
 * Declares a MediatR request that takes formula serials with quantities and is answered with a
 * response wrapping a list of OrderSupplyDto.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Production.Order;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Production.Order.Queries;

public class CalculateOrderSupplyQuery : IRequest<BaseCommandResponse<IEnumerable<OrderSupplyDto>>>
{
    public IEnumerable<CalculateOrderSupplyParamDto> Formulas { get; set; } = null!;
}
