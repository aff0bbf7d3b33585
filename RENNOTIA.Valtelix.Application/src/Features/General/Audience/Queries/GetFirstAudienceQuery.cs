/*
 * Parameterless MediatR request for the code of the first contact.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.General.Audience.Queries;

public class GetFirstAudienceQuery : IRequest<BaseCommandResponse<long>>
{
}
