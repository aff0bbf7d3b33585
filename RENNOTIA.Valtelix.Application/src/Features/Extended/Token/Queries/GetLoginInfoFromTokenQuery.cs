/*
 * MediatR request for the single login entry of a session id. It carries a timeout value and the
 * database to read.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Extended.Token.Queries;

public class GetLoginInfoFromTokenQuery : IRequest<BaseCommandResponse<TokenModel>>
{
    public string SessionId { get; set; }
    public int SessionTimeOut { get; set; }
    public string DatabaseName { get; set; }
}
