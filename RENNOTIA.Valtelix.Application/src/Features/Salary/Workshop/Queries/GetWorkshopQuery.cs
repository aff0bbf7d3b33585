/*
 * MediatR query for a single workshop chosen by Code; the handler returns a WorkshopDto that may
 * be null.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.Salary.Workshop;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Salary.Workshop.Queries
{
    public class GetWorkshopQuery : IRequest<BaseCommandResponse<WorkshopDto>>
    {
        public long Code { get; set; }
    }
}
