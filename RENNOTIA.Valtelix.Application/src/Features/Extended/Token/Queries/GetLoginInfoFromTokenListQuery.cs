/*
 * MediatR request for every login entry tied to a session id. It carries a timeout value and the
 * name of the database to read.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Extended.Token.Queries;

public class GetLoginInfoFromTokenListQuery : IRequest<BaseCommandResponse<List<TokenModel>>>
{
    public string SessionId { get; set; }
    public int SessionTimeOut { get; set; }
    public string DatabaseName { get; set; }
}
