using RENNOTIA.Valtelix.Application.DTOs.Production.Order;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.Utils.WebApiUtils;
using MediatR;

namespace RENNOTIA.Valtelix.Application.Features.Production.Order.Commands;

/// <summary>
/// Command to create an order from store data.
/// </summary>
public class CreateOrderByStoreCommand : IRequest<BaseCommandResponse<bool>>
{
    /// <summary>
    /// Gets or sets the document items.
    /// </summary>
    public IEnumerable<OrderByStoreParamDto> Items { get; set; }
}
