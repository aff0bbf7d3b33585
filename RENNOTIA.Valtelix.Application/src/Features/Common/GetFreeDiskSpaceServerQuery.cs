/*
 * Server-side free-space query; the handler matches the drive name against local drive names.
 */
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;

namespace RENNOTIA.Valtelix.Application.Features.Common;

public class GetFreeDiskSpaceServerQuery : IRequest<BaseCommandResponse<double>>
{
    public string? DriveName { get; set; }
}
