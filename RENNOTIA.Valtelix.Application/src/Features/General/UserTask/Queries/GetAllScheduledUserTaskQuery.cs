/*
 * Returns every scheduled user task as a ResultSet of ScheduledUserTaskDto. The query has no
 * parameters: no filter, paging or database name is passed, so the repository alone decides what
 * counts as scheduled and where it reads from. The handler only wraps the result in a response
 * with no message.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.General.UserTask;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Enums.General;

namespace RENNOTIA.Valtelix.Application.Features.General.UserTask.Queries;

public class GetAllScheduledUserTaskQuery : IRequest<BaseCommandResponse<ResultSet<ScheduledUserTaskDto>>>
{
}

internal sealed class GetAllScheduledUserTaskQueryHandler : IRequestHandler<GetAllScheduledUserTaskQuery, BaseCommandResponse<ResultSet<ScheduledUserTaskDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetAllScheduledUserTaskQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<ResultSet<ScheduledUserTaskDto>>> Handle(GetAllScheduledUserTaskQuery request, CancellationToken cancellationToken)
    {
        var result =
            await _unitOfWorkContext.GetUnitOfWork().UserTaskRepository.GetAllScheduledUserTaskAsync();
        return new()
        {
            Data = result
        };
    }
}
