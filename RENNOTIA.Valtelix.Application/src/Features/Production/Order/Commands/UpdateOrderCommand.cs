/*
 * MediatR sends this request to UpdateOrderCommandHandler, which copies all eight properties into
 * a new Order entity, updates and logs it, and returns true.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Production.OrderAggregate;

namespace RENNOTIA.Valtelix.Application.Features.Production.Order.Commands;

/// <summary>
/// Serial picks the existing order. Every other field replaces the stored value.
/// </summary>
public class UpdateOrderCommand : IRequest<BaseCommandResponse<bool>>
{
    public long Serial { get; set; }

    public long Number { get; set; }

    public string Name { get; set; } = default!;

    public decimal Qty { get; set; }

    public string? TrackingCode { get; set; }

    public DateTime? TrackingDate { get; set; }

    public string? Summary { get; set; }

    /// <summary>
    /// RegDate is not nullable, so a request that omits it passes DateTime.MinValue to the entity.
    /// </summary>
    public DateTime RegDate { get; set; }
}
