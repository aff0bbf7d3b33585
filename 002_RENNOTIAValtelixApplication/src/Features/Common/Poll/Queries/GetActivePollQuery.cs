using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Common.Poll.Queries;

public class GetActivePollQuery : IRequest<BaseCommandResponse<CodeNameModel>>
{
}
