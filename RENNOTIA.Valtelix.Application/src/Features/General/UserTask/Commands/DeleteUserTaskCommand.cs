/*
 * A MediatR request and handler that delete a user task by code along with its alarm. The handler
 * then removes the task from StaticManager's in-memory store for the caller's database and returns
 * a translated message.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.Utils;

namespace RENNOTIA.Valtelix.Application.Features.General.UserTask.Commands;

public class DeleteUserTaskCommand : IRequest<BaseCommandResponse<bool>>
{
    public int Code { get; set; }
}

internal sealed class DeleteUserTaskCommandHandler : IRequestHandler<DeleteUserTaskCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;
    private readonly ITokenHelper _tokenHelper;

    public DeleteUserTaskCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate, ITokenHelper tokenHelper)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
        _tokenHelper = tokenHelper;
    }

    public async Task<BaseCommandResponse<bool>> Handle(DeleteUserTaskCommand request,
        CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        // The alarm code is read before the task is deleted because it is looked up by the task's
        // code.
        var alarmCode = await unitOfWork.UserTaskRepository.GetAlarmCodeAsync(request.Code);
        await unitOfWork.UserTaskRepository.DeleteAsync(request.Code);
        await unitOfWork.AlarmRepository.DeleteAsync(alarmCode);

        // This mirrors the AddToUserTask call made on creation and is keyed by the login's
        // database.
        StaticManager.DeleteFromUserTask(request.Code, _tokenHelper.LoginInfo.Database);

        return new BaseCommandResponse<bool>
        {
            Data = true,
            Message = _translate.GetValue("فعالیت با موفقیت حذف ")
        };
    }
}
