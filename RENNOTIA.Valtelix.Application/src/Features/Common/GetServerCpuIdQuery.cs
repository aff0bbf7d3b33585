/*
 * Parameterless query that the handler answers with a lock identifier string.
 */
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;

namespace RENNOTIA.Valtelix.Application.Features.Common;

public class GetServerCpuIdQuery : IRequest<BaseCommandResponse<string>>
{
}
