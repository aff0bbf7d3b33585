/*
 * MediatR request carrying a task code and database name, answered with a boolean command
 * response.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.General.UserTask.Commands;

public class SetNextExecutionUserTaskCommand : IRequest<BaseCommandResponse<bool>>
{
    public int Code { get; set; }
    public string DatabaseName { get; set; } = default!;
}
