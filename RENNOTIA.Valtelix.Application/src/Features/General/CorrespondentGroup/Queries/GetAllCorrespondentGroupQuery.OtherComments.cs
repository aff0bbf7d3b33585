/*
 * Requests a list of correspondent groups, taking its filter options from FilterModel, answered
 * with a result set of group DTOs.
 */
using RENNOTIA.Valtelix.Application.Features.General.CorrespondentGroup.Queries;
using RENNOTIA.Valtelix.Application.DTOs.General.CorrespondentGroup;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;
namespace RENNOTIA.Valtelix.Application.Features.General.CorrespondentGroup.Queries;

public class GetAllCorrespondentGroupQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<CorrespondentGroupDto>>>
{

}
