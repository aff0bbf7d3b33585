/*
 * Query for cloud web errors; FromDate stays DateTime.MinValue when the caller leaves it unset.
 */
using RENNOTIA.Valtelix.Application.DTOs.Common;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;

namespace RENNOTIA.Valtelix.Application.Features.Common;

public class GetCloudWebErrorQuery : IRequest<BaseCommandResponse<IEnumerable<CloudWebErrorDto>>>
{
    public DateTime FromDate { get; set; }
}
