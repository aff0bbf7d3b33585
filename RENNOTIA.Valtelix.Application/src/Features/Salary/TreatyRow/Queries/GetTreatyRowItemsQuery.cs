/*
 * Mediator request for treaty rows as code and name pairs, taking its parameters from
 * ComboItemParamDto.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.DTOs;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Salary.TreatyRow.Queries;

public class GetTreatyRowItemsQuery : ComboItemParamDto, IRequest<BaseCommandResponse<ResultSet<CodeNameModel>>>
{
}
