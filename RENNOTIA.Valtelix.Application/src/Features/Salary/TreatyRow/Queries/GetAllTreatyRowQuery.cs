/*
 * Mediator request for a list of TreatyRowDto items, taking its filter fields from FilterModel and
 * answered with a ResultSet.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.Salary.TreatyRow;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Salary.TreatyRow.Queries;

public class GetAllTreatyRowQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<TreatyRowDto>>>
{
}
