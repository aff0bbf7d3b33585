/*
 * Query for cloud requests, carrying only the start date handed to the service.
 */
using RENNOTIA.Valtelix.Application.DTOs.Common;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;

namespace RENNOTIA.Valtelix.Application.Features.Common;

public class GetCloudRequestQuery : IRequest<BaseCommandResponse<IEnumerable<CloudRequestDto>>>
{
    public DateTime FromDate { get; set; }
}
