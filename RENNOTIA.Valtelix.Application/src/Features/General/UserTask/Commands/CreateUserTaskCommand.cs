/*
 * A MediatR create request that reuses the user-task DTO fields and returns the new task's long
 * code.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.General.UserTask;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.General.UserTask.Commands;

public class CreateUserTaskCommand : UserTaskCommandDto, IRequest<BaseCommandResponse<long>>
{
}
