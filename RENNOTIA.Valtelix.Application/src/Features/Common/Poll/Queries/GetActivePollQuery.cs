/*
 * Parameterless query for the active poll, answered as a single code-name pair.
 */
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;

namespace RENNOTIA.Valtelix.Application.Features.Common.Poll.Queries;

public class GetActivePollQuery : IRequest<BaseCommandResponse<CodeNameModel>>
{
}
