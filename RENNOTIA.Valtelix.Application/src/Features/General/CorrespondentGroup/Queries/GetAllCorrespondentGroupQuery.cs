/*
 * Query for correspondent groups: all of its parameters come from FilterModel, and the reply wraps
 * a ResultSet of CorrespondentGroupDto.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
namespace RENNOTIA.Valtelix.Application.Features.General.CorrespondentGroup.Queries;

public class GetAllCorrespondentGroupQuery : FilterModel,
    IRequest<BaseCommandResponse<ResultSet<DTOs.General.CorrespondentGroup.CorrespondentGroupDto>>>
{
}
