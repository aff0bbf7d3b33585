using MediatR;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Production.Order.Commands;
/// <summary>
/// Input for creating a production card by hand, without a source document. A request record is
/// created alongside it.
/// </summary>
public partial class CreateOrderCommand : IRequest<BaseCommandResponse<long>>
{
}
