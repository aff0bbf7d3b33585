/*
 * Declares the query request for MelroriaAudienceHeaderDto rows, carrying FilterModel's Filter,
 * Sort and PageNo.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.General.Audience;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.General.Audience.Queries;

public class GetAllMelroriaAudienceQuery : FilterModel,IRequest<BaseCommandResponse<ResultSet<MelroriaAudienceHeaderDto>>>
{
}
