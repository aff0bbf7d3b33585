/*
 * Holds the card details of the create-order request, which the command's other partial
 * declarations extend with product, unit, store and correspondent codes, and the handler
 * constructor, which keeps the injected unit-of-work context and translator in fields declared in
 * the handler's Fields part.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Production.OrderAggregate;

namespace RENNOTIA.Valtelix.Application.Features.Production.Order.Commands;

/// <summary>
/// Input for creating a production order. Qty must be set even though it is nullable, because the
/// handler reads Qty.Value.
/// </summary>
public partial class CreateOrderCommand : IRequest<BaseCommandResponse<long>>
{
    /// <summary>
    /// This int property sits beside the long Number declared in another part of this class, and
    /// the two are separate values.
    /// </summary>
    public int? OrderNumber { get; set; }

    public long? FormulaSerial { get; set; }

    public string Name { get; set; } = default!;

    public decimal? Qty { get; set; }

    public string? TrackingCode { get; set; }

    public DateTime? TrackingDate { get; set; }

    public string? Summary { get; set; }

    /// <summary>
    /// RegDate is not nullable, so an unset value arrives as DateTime.MinValue.
    /// </summary>
    public DateTime RegDate { get; set; }
}

internal sealed partial class CreateOrderCommandHandler : IRequestHandler<CreateOrderCommand, BaseCommandResponse<long>>
{
    public CreateOrderCommandHandler(IUnitOfWorkContext unitOfWorkContext,ITranslate translate) {
        this._unitOfWorkContext = unitOfWorkContext;
        this._translate = translate;
    }
}
