/*
 * Paged audience list query; its filter, sort and page number come from FilterModel and are passed
 * on unchanged by its handler.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.DTOs.General.Audience;

namespace RENNOTIA.Valtelix.Application.Features.General.Audience.Queries;

public class GetAllAudienceQuery : FilterModel,IRequest<BaseCommandResponse<ResultSet<AudienceHeaderDto>>>
{
}
