/*
 * Parameterless request answered by the capitalist repository's GetMaxCodeAsync.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Capitalist.Queries;

public class GetCapitalistMaxCodeQuery : IRequest<BaseCommandResponse<long>>
{
}
