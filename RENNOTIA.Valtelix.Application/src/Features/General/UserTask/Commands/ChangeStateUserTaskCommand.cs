/*
 * A MediatR request and handler that set a user task's active flag by its code through the
 * user-task repository of the current unit of work, then answer with a translated success message.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.General.UserTask.Commands;

public class ChangeStateUserTaskCommand : IRequest<BaseCommandResponse<bool>>
{
    public int Code { get; set; }
    public bool IsActive { get; set; }
}

internal sealed class
    ChangeStateUserTaskCommandHandler : IRequestHandler<ChangeStateUserTaskCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;

    public ChangeStateUserTaskCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }

    public async Task<BaseCommandResponse<bool>> Handle(ChangeStateUserTaskCommand request,
        CancellationToken cancellationToken)
    {
        // Data is set to true whenever UpdateStateAsync returns without throwing; nothing here
        // checks that a task with this Code exists.
        await _unitOfWorkContext.GetUnitOfWork().UserTaskRepository.UpdateStateAsync(request.Code, request.IsActive);

        return new BaseCommandResponse<bool>
        {
            Data = true,
            Message = _translate.GetValue("تغییر وضعیت وظیفه با موفقیت انجام شد")
        };
    }
}
