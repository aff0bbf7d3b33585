/*
 * Request for a single user task, identified by its Code and answered with a UserTaskDto.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.General.UserTask;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.General.UserTask.Queries;

public sealed class GetUserTaskQuery : IRequest<BaseCommandResponse<UserTaskDto>>
{
    public int Code { get; set; }
}
