using RENNOTIA.Valtelix.Application.Responses;
using MediatR;

namespace RENNOTIA.Valtelix.Application.Features.Production.Order.Commands;

/// <summary>
/// Command to create a new production order.
/// </summary>
public partial class CreateOrderCommand : IRequest<BaseCommandResponse<long>>
{
    /// <summary>
    /// Gets or sets the order number.
    /// </summary>
    public long? Number { get; set; }

    /// <summary>
    /// Gets or sets the product code.
    /// </summary>
    public long ProductCode { get; set; }

    /// <summary>
    /// Gets or sets the product property code.
    /// </summary>
    public long? ProductPropertyCode { get; set; }

    /// <summary>
    /// Gets or sets the unit code.
    /// </summary>
    public long UnitCode { get; set; }

    /// <summary>
    /// Gets or sets the store code.
    /// </summary>
    public long StoreCode { get; set; }

    /// <summary>
    /// Gets or sets the correspondent code.
    /// </summary>
    public long CorrespondentCode { get; set; }
}
