/*
 * Request for one capitalist type by code, answered as a code-name pair.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.CapitalistType.Queries;

public sealed class GetCapitalistTypeQuery : IRequest<BaseCommandResponse<CodeNameModel>>
{
    public long Code { get; set; }
}
