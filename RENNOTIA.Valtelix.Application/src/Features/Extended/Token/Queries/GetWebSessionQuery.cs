/*
 * Session lookup query; UserCode and SessionId may be null, and DatabaseName defaults to an empty
 * string and is handed to Create in the handler.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.Extended;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Extended.Token.Queries;

public class GetWebSessionQuery : IRequest<BaseCommandResponse<WebSessionDto>>
{
    public int? UserCode { set; get; }
    public string? SessionId { set; get; }
    public string DatabaseName { set; get; } = "";
}
