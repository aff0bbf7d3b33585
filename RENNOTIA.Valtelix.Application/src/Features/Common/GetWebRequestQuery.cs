/*
 * Query for web requests; its only input is a start date passed to the handler.
 */
using RENNOTIA.Valtelix.Application.DTOs.Common;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;

namespace RENNOTIA.Valtelix.Application.Features.Common;

public class GetWebRequestQuery : IRequest<BaseCommandResponse<IEnumerable<WebRequestDto>>>
{
    public DateTime FromDate { get; set; }
}
