/*
 * Parameterless query whose response carries a session count as an int.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Extended.Token.Queries;

public class GetWebSessionCountByLockSerialQuery : IRequest<BaseCommandResponse<int>>
{
}
