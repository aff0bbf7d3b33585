/*
 * Query for cloud request details; its only input is an optional database name.
 */
using RENNOTIA.Valtelix.Application.DTOs.Common;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;

namespace RENNOTIA.Valtelix.Application.Features.Common;

public class GetCloudRequestDetailQuery : IRequest<BaseCommandResponse<IEnumerable<CloudRequestDetailDto>>>
{
    public string? DatabaseName { get; set; }
}
