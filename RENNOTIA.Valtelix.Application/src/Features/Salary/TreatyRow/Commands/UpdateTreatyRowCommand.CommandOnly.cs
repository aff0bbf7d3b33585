/*
 * Mediator request carrying the TreatyRowParamDto fields for editing a treaty row, answered with a
 * success flag.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.Salary.TreatyRow;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Salary.TreatyRow.Commands;

public class UpdateTreatyRowCommand : TreatyRowParamDto, IRequest<BaseCommandResponse<bool>>
{
}
