/*
 * Parameterless MediatR request whose answer is a web-session count.
 */
using MediatR; 
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Extended.Token.Queries;

public class GetWebSessionCountQuery : IRequest<BaseCommandResponse<int>>
{
}
