/*
 * MediatR request for one web session, selected by an optional user code, an optional session id
 * and a database name.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.Extended;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Extended.Token.Queries;

public class GetWebSessionQuery : IRequest<BaseCommandResponse<WebSessionDto>>
{
    public int? UserCode { get; set; }
    public string? SessionId { get; set; }
    /// <summary>
    /// Starts as an empty string, so the property is non-null even when the caller never sets it.
    /// </summary>
    public string DatabaseName { get; set; } = "";
}
