/*
 * Rewrites an existing user task and its alarm, then syncs the in-memory schedule. It snapshots
 * the task's current schedule, rebuilds the alarm under the task's existing alarm code, and
 * rebuilds the task entity with its conditions, report, message and auto-print. Both are saved
 * through the unit of work. The stored next execution is cleared if the cycle or start changed.
 * The task is then re-read so that StaticManager either updates it or drops it for the login
 * database.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Constants;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Enums.General;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.Utils;
using RENNOTIA.Valtelix.Domain.Entities.General;
using RENNOTIA.Valtelix.Domain.Entities.General.UserTaskAggregate;

namespace RENNOTIA.Valtelix.Application.Features.General.UserTask.Commands
{
    internal sealed class UpdateUserTaskCommandHandler : IRequestHandler<UpdateUserTaskCommand, BaseCommandResponse<bool>>
    {
        private IUnitOfWorkContext unitOfWorkContext;
        private ITranslate translate;
        private ITokenHelper tokenHelper;

        public UpdateUserTaskCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate, ITokenHelper tokenHelper)
        {
            this.unitOfWorkContext = unitOfWorkContext;
            this.translate = translate;
            this.tokenHelper = tokenHelper;
        }

        public async Task<BaseCommandResponse<bool>> Handle(UpdateUserTaskCommand request, CancellationToken cancellationToken)
        {
            IUnitOfWork unitOfWork = unitOfWorkContext.GetUnitOfWork();
            var result = await unitOfWork.UserTaskRepository.GetAllScheduledUserTaskAsync();
            // This snapshot is taken before any update, so the cycle and start time can be
            // compared afterwards. It is null when the code has no scheduled entry.
            var userTask = result.Result.Any() ? result.Result.FirstOrDefault(x => x.Code == request.Code) : null;

            // Seven-character weekday mask. Each CycleWeek value n sets position n-1; values 1 and
            // 3 give "1010000". The next-execution handler reads position 0 as Friday.
            string weekDays = "0000000";
            // The null-conditional chain makes the check false when Trigger, Schedule or CycleWeek
            // is null, which leaves all days "0".
            if (request.Trigger?.Schedule?.CycleWeek?.Count > 0)
            {
                foreach (var item in request.Trigger.Schedule.CycleWeek!)
                {
                    weekDays = weekDays.Substring(0, (int)item - 1) + "1" + weekDays.Substring((int)item);
                }
            }

            // The task's existing alarm code is reused, so UpdateAsync rewrites that alarm row
            // instead of creating a new one.
            long alarmCode = await unitOfWork.UserTaskRepository.GetAlarmCodeAsync(request.Code);

            // A missing schedule falls back to cycle 1 and a null CycleMonth. A null FromDateLocal
            // is stored as an empty string.
            Domain.Entities.General.Alarm alarm = new((short?)request.Trigger.Schedule?.Cycle ?? 1, weekDays, request.Trigger.Schedule?.CycleMonth, request.FromDateLocal ?? "", request.FromTime, request.ToDateLocal, request.ToTime, 
                (short?)request.OnErrorRepeatTimeUnit, request.OnErrorRepeatTimeValue, request.Trigger.EventUserCode, request.RepeatTime, request.RepeatValue, null, null, null, alarmCode);

            await unitOfWork.AlarmRepository.UpdateAsync(alarm);

            // The entity takes the saved alarm's code and request.Code, tying the task row to the
            // alarm updated above.
            Domain.Entities.General.UserTaskAggregate.UserTask entity = new(request.Trigger.Type, request.Name, request.IsActive, alarm.Code, request.DestinationCorrespondentCode, request.Summary, request.Code);

            if (request.Conditions != null)
            {
                foreach (var condition in request.Conditions)
                {
                    entity.AddCondition(condition.LogicalOperatorType, condition.Field, condition.OperatorType, condition.Value);
                }
            }

            if (request.ConditionsNew != null)
            {
                foreach (var condition in request.ConditionsNew)
                {
                    entity.AddCondition2(condition.FieldName, condition.FieldType, condition.Operator, condition.LogicalOperator, condition.OperandValue1, condition.OperandValue2);
                }
            }

            if (request.Report != null)
            {
                entity.AddReport(request.Report.ReportCode, request.Report.ReportParameters);
            }

            if (request.Message != null)
            {
                entity.AddMessage(request.Message.SmsTemplateCode, request.Message.SendType, request.Message.Type, request.Message.TimeType, request.Message.ValueType, request.Message.BeforeAfterType);
            }

            // Auto-print is added only for account-document-register triggers that have no
            // message.
            if (request.Trigger.Type == Domain.Enums.General.UserTaskTriggerType.OnAccountDocRegister && request.Message == null)
            {
                entity.AddAutoPrint();
            }

            await unitOfWork.UserTaskRepository.UpdateAsync(entity);

            // This is a plain string comparison of "FromDateLocal FromTime" with the stored start.
            // Any change there, or a different cycle, clears the stored next-execution fields.
            if (userTask != null &&
                (request.Trigger.Schedule?.Cycle != userTask.CycleType || request.FromDateLocal + " " + request.FromTime != userTask.StartDateTimeLocal))
            {
                await unitOfWork.UserTaskRepository.UpdateNextExecutionAsync(null, null, null, entity.Code);
            }

            // The task is re-read after saving. If it no longer appears among the scheduled tasks,
            // it is removed from StaticManager for the login database instead of being updated.
            var time = (await unitOfWork.UserTaskRepository.GetAllScheduledUserTaskAsync()).Result
                .FirstOrDefault(x => x.Code == entity.Code);

            if (time != null)
            {
                StaticManager.UpdateUserTask(time, tokenHelper.LoginInfo.Database);
            }
            else
            {
                StaticManager.DeleteFromUserTask(entity.Code, tokenHelper.LoginInfo.Database);
            }

            return new BaseCommandResponse<bool>
            {
                Message = translate.GetValue("فعالیت با موفقیت ویرایش شد"),
                Data = true
            };
        }
    }
}
