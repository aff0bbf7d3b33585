/*
 * MediatR request carrying every WorkshopParamDto field for a new workshop; its handler answers
 * with the workshop's Code.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.Salary.Workshop;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Salary.Workshop.Commands
{
    public class CreateWorkshopCommand : WorkshopParamDto, IRequest<BaseCommandResponse<long>>
    {
    }
}
