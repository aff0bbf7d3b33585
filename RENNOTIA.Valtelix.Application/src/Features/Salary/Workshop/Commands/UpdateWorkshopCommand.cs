/*
 * MediatR request carrying all WorkshopParamDto fields for an edit, checked by
 * UpdateWorkshopValidator and answered with a bool.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.Salary.Workshop;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Salary.Workshop.Commands
{
    public class UpdateWorkshopCommand : WorkshopParamDto, IRequest<BaseCommandResponse<bool>>
    {
    }
}
