/*
 * A MediatR query and handler that ask the user-task repository whether an active task exists for
 * a given trigger type and event user code.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Enums.General;

namespace RENNOTIA.Valtelix.Application.Features.General.UserTask.Queries;

public class IsActiveUserTaskExistsQuery : IRequest<BaseCommandResponse<bool>>
{
    public UserTaskTriggerType TriggerType { get; set; }
    public int EventUserCode { get; set; }
}

internal sealed class
    IsActiveUserTaskExistsQueryHandler : IRequestHandler<IsActiveUserTaskExistsQuery, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public IsActiveUserTaskExistsQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<bool>> Handle(IsActiveUserTaskExistsQuery request,
        CancellationToken cancellationToken)
    {
        // The boolean from IsActiveEntityExistsAsync is returned unchanged as Data, despite the
        // variable name count.
        var count = await _unitOfWorkContext.GetUnitOfWork().UserTaskRepository
            .IsActiveEntityExistsAsync(request.TriggerType, request.EventUserCode);

        return new BaseCommandResponse<bool>
        {
            Data = count
        };
    }
}
