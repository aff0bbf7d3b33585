/*
 * A MediatR request naming a trigger type and event code, carrying rows as name-to-value
 * dictionaries, a database name and an optional condition-check flag.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Enums.General;


namespace RENNOTIA.Valtelix.Application.Features.General.UserTask.Commands;

public class ExecuteOnEventUserTaskCommand :
    IRequest<BaseCommandResponse<bool>>
{
    public UserTaskTriggerType TriggerType { get; set; }
    public int EventUserCode { get; set; }
    public IEnumerable<Dictionary<string, object>> RobotModel { get; set; }
    public string Database { get; set; }
    public bool? IsCheckCondition { get; set; }
}
