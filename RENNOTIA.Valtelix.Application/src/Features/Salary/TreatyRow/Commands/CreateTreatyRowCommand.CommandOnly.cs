/*
 * Mediator request carrying the TreatyRowParamDto fields for a new treaty row, answered with that
 * row's long code.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.Salary.TreatyRow;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Salary.TreatyRow.Commands;

public class CreateTreatyRowCommand : TreatyRowParamDto, IRequest<BaseCommandResponse<long>>
{
}
