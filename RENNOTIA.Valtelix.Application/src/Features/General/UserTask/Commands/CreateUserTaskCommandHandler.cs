/*
 * Creates a user task from the request. It first builds and inserts its alarm (the schedule), then
 * builds the task aggregate linked to that alarm and adds its optional conditions, report, message
 * or auto-print. After the task is stored, the handler reloads the scheduled tasks, and if the new
 * one is among them, registers it in StaticManager under the caller's database. It returns the new
 * code with a translated message.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Enums.General;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.General;
using RENNOTIA.Valtelix.Domain.Enums.General;
using RENNOTIA.Valtelix.Application.Utils;

namespace RENNOTIA.Valtelix.Application.Features.General.UserTask.Commands;

internal sealed class CreateUserTaskCommandHandler : IRequestHandler<CreateUserTaskCommand, BaseCommandResponse<long>>
{
    private readonly ITranslate _translate;
    private readonly ITokenHelper _tokenHelper;
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public CreateUserTaskCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate, ITokenHelper tokenHelper)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
         _tokenHelper = tokenHelper;
    }

    public async Task<BaseCommandResponse<long>> Handle(CreateUserTaskCommand request,
        CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        // Seven-character weekday mask, one character per day, where day value n sets character
        // n-1 to "1". For example, CycleWeek {3} gives "0010000". A day value outside 1..7 makes
        // Substring throw, and repeated days leave the mask unchanged.
        var myUserTask = "0000000";
        if (request.Trigger?.Schedule?.CycleWeek?.Count > 0)
            foreach (var weekDay in request.Trigger.Schedule.CycleWeek)
                myUserTask = myUserTask.Substring(0, (int)weekDay - 1) + "1" + myUserTask.Substring((int)weekDay);

        // request.Trigger is dereferenced here without a null check, so it is required even though
        // the week loop above tolerates a null Trigger. A missing Schedule or Cycle falls back to
        // a cycle of 1, and a null FromDateLocal becomes an empty string.
        var alarm = new Domain.Entities.General.Alarm(
            (short?)request.Trigger.Schedule?.Cycle ?? 1,
            myUserTask,
            request.Trigger.Schedule?.CycleMonth,
            request.FromDateLocal ?? "", request.FromTime,
            request.ToDateLocal,
            request.ToTime,
            request.OnErrorRepeatTimeUnit == null ? null : (short)request.OnErrorRepeatTimeUnit,
            request.OnErrorRepeatTimeValue,
            request.Trigger.EventUserCode,
            request.RepeatTime,
            request.RepeatValue);

        // The alarm is inserted before the task is built because the task is constructed with
        // alarm.Code as its link.
        await unitOfWork.AlarmRepository.InsertAsync(alarm);

        var entity = new Domain.Entities.General.UserTaskAggregate.UserTask(
            request.Trigger.Type,
            request.Name,
            request.IsActive,
            alarm.Code,
            request.DestinationCorrespondentCode,
            request.Summary);

        if (request.Conditions != null)
            foreach (var condition in request.Conditions)
                entity.AddCondition(condition.LogicalOperatorType, condition.Field, condition.OperatorType, condition.Value);

        if (request.ConditionsNew != null)
            foreach (var condition in request.ConditionsNew)
                entity.AddCondition2(condition.FieldName, condition.FieldType, condition.Operator, condition.LogicalOperator, condition.OperandValue1, condition.OperandValue2);

        if (request.Report != null)
            entity.AddReport(request.Report.ReportCode, request.Report.ReportParameters);

        if (request.Message != null)
            entity.AddMessage(request.Message.SmsTemplateCode,
                request.Message.SendType,
                request.Message.Type,
                request.Message.TimeType,
                request.Message.ValueType, request.Message.BeforeAfterType);
        
        // Auto-print is added only for account-document-register triggers that have no message
        // attached.
        if (request.Trigger.Type == UserTaskTriggerType.OnAccountDocRegister && request.Message == null)
            entity.AddAutoPrint();

        await unitOfWork.UserTaskRepository.InsertAsync(entity);

        // The task is looked up again among the scheduled user tasks by its code, and only a match
        // is registered in memory. If no match is found, the task is stored but not added to
        // StaticManager.
        var item = (await unitOfWork.UserTaskRepository.GetAllScheduledUserTaskAsync()).Result.FirstOrDefault(x => x.Code == entity.Code);
        if(item != null)
            StaticManager.AddToUserTask(new List<Application.DTOs.General.UserTask.ScheduledUserTaskDto>() { item }, _tokenHelper.LoginInfo.Database);

        return new BaseCommandResponse<long>
        {
            Data = entity.Code,
            Message = _translate.GetValue("فعالیت با موفقیت ایجاد شد")
        };
    }
}
