/*
 * MediatR request for one contact's full details, selected by Code.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.General.Audience;
using RENNOTIA.Valtelix.Application.DTOs.General.Correspondent;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.General.Audience.Queries;

public class GetAudienceQuery : IRequest<BaseCommandResponse<AudienceDto>>
{
    public long Code { get; set; }     
}
