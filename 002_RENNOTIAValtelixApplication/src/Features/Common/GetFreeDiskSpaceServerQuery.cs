using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Common;

public class GetFreeDiskSpaceServerQuery : IRequest<BaseCommandResponse<double>>
{
    public string? DriveName { get; set; }
}
