/*
 * Update request: every user task field from UserTaskCommandDto, plus the Code of the task to
 * update.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.General.UserTask;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.General.UserTask.Commands
{
    public class UpdateUserTaskCommand : UserTaskCommandDto, IRequest<BaseCommandResponse<bool>>
    {
        public int Code { get; set; }
    }
}
