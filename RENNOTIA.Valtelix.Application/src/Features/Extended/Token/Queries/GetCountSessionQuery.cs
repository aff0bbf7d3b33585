/*
 * MediatR request for the number of web-session records that match a session id, which may be
 * null.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Extended.Token.Queries;

public class GetCountSessionQuery : IRequest<BaseCommandResponse<int>>
{
    public string? SessionId { get; set; }

}
