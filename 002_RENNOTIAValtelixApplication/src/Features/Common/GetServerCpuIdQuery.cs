using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Common;

public class GetServerCpuIdQuery : IRequest<BaseCommandResponse<string>>
{
}
