using MediatR;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Enums.General;

namespace RENNOTIA.Valtelix.Application.Features.General.UserTask.Queries
{
    public class GenerateUserTaskInputModelQuery : IRequest<BaseCommandResponse<object>>
    {
        public UserTaskTriggerType TriggerType { get; set; }

        public object Parameters { get; set; }
    }
}
