/*
 * MediatR query that takes its filter settings from FilterModel and asks for a ResultSet of
 * WorkshopDto rows.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.Salary.Workshop;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Salary.Workshop.Queries
{
    public class GetAllWorkshopQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<WorkshopDto>>>
    {
    }
}
