/*
 * Defines a MediatR request that carries a set of order serials in Serials and is answered with a
 * BaseCommandResponse holding a long.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Production.Order.Commands;

public class CreateOrderAccDocumentCommand : IRequest<BaseCommandResponse<long>>
{
    public IEnumerable<long> Serials { get; set; }
}
