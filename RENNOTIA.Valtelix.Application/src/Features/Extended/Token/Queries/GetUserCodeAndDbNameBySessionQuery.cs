/*
 * MediatR request that maps a session id to a user code and database name.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.WebSession;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Extended.Token.Queries;

public class GetUserCodeAndDbNameBySessionQuery : IRequest<BaseCommandResponse<UserCodeDbNameDto>>
{
    public string SessionId { get; set; }
}
