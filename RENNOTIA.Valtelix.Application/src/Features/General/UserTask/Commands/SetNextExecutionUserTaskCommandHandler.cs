/*
 * Works out when a scheduled user task should run next. It then stores that time both in the
 * database and in the StaticManager copy. The task is looked up among all scheduled tasks, and a
 * next time is chosen from its cycle type and optional repeat interval. The record stores "now" as
 * the last execution date and time (Persian date), plus the whole minutes until the next run, or 0
 * when none applies.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Constants;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.General.UserTask;
using RENNOTIA.Valtelix.Application.Enums.General;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.Utils;
using System.Collections.Generic;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.General.UserTask.Commands
{
    internal sealed class SetNextExecutionUserTaskCommandHandler : IRequestHandler<SetNextExecutionUserTaskCommand, BaseCommandResponse<bool>>
    {
        private IUnitOfWorkContext unitOfWorkContext;
        private ITranslate translate;

        public SetNextExecutionUserTaskCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            this.unitOfWorkContext = unitOfWorkContext;
            this.translate = translate;
        }

        public async Task<BaseCommandResponse<bool>> Handle(SetNextExecutionUserTaskCommand request, CancellationToken cancellationToken)
        {
            var unitOfWork = unitOfWorkContext.GetUnitOfWork();
            var result = await unitOfWork.UserTaskRepository.GetAllScheduledUserTaskAsync();
            // First throws if request.Code is not among the scheduled tasks, so the code must
            // belong to a scheduled task.
            ScheduledUserTaskDto userTask = result.Result.First(x => x.Code == request.Code);

            DateTime? nextExecution = null;
            var executionDate = DateTime.Now;
            switch (userTask.CycleType)
            {
                // A one-time task gets only its repeat interval, and null when no repeat is set.
                case CycleType.Once:
                    nextExecution = GetNextExecutionTimeInRepeatCycle(userTask, executionDate);
                    break;
                case CycleType.Daily:
                    nextExecution = GetNextExecutionTimeInRepeatCycle(userTask, executionDate);
                    // The repeat interval is kept only while it stays on today's date. For
                    // example, a 2-hour repeat at 23:00 crosses midnight, so the task moves to now
                    // plus ExecutionEvery days.
                    if (!nextExecution.HasValue || nextExecution.Value.Date != executionDate.Date)
                    {
                        nextExecution = executionDate.AddDays(userTask.ExecutionEvery);
                    }
                    break;
                case CycleType.Monthly:
                    nextExecution = GetNextExecutionTimeInRepeatCycle(userTask, executionDate);
                    // This is the monthly counterpart. A repeat that leaves the current month is
                    // replaced by now plus ExecutionEvery months, at the same time of day.
                    if (!nextExecution.HasValue || nextExecution.Value.Month != executionDate.Month)
                    {
                        nextExecution = executionDate.AddMonths(userTask.ExecutionEvery);
                    }
                    break;
                case CycleType.Weekly:
                    nextExecution = GetNextExecutionTimeInRepeatCycle(userTask, executionDate);
                    // A repeat that lands on the same weekday is kept. Otherwise the task jumps to
                    // the next selected weekday at the current time of day.
                    if (nextExecution.HasValue && nextExecution.Value.DayOfWeek == executionDate.DayOfWeek)
                    {
                        break;
                    }
                    var weekDays = ConvertWeek(userTask);
                    if (weekDays.FindIndex(x => x == executionDate.DayOfWeek) == weekDays.Count - 1)
                    {
                        // Today is the last selected day in list order, so the schedule wraps to
                        // the first one. The formula yields 1 to 7 days: with days [Friday,
                        // Monday] on a Monday, (5-1+6)%7+1 = 4, which is Friday. A single selected
                        // day gives 7.
                        nextExecution = executionDate.AddDays(((int)weekDays.First() - (int)executionDate.DayOfWeek + 6) % 7 + 1);
                    }
                    else
                    {
                        // Takes the selected day listed right after today. (next - today + 7) % 7
                        // is the forward gap; for example, Sunday(0) followed by Monday(1) gives 1
                        // day.
                        var next = weekDays.SkipWhile(x => x != executionDate.DayOfWeek).ElementAt(1);
                        nextExecution = executionDate.AddDays(((int)next - (int)executionDate.DayOfWeek + 7) % 7);
                    }
                    break;
            }

            string executionDateFa = executionDate.GetPersianDate();
            string executionTime = executionDate.GetFullTime();
            int minutesCount = 0;
            if (nextExecution.HasValue)
            {
                // nextExecution is always built from executionDate, so this is the interval length
                // in whole minutes.
                minutesCount = (nextExecution.Value - executionDate).TotalMinutes.ToInt();
            }
            await unitOfWork.UserTaskRepository.UpdateNextExecutionAsync(executionDateFa, executionTime, minutesCount, request.Code);
            // The cache key is the code plus the database name, and it receives the same date
            // string and minutes that were just stored.
            StaticManager.SetNextExecutionUserTask(request.Code, request.DatabaseName, executionDateFa + " " + executionTime, minutesCount);

            return new BaseCommandResponse<bool>
            {
                Data = true,
                Message = translate.GetValue("فعالیت با موفقیت ویرایش شد")
            };
        }

        /// <summary>
        /// Returns null when RepeatValue or RepeatTime is missing, or when RepeatTime is not one of
        /// the three handled TimeUnit values.
        /// </summary>
        private static DateTime? GetNextExecutionTimeInRepeatCycle(ScheduledUserTaskDto userTask, DateTime executionDate)
        {
            if (!userTask.RepeatValue.HasValue || !userTask.RepeatTime.HasValue)
            {
                return null;
            }

            return (TimeUnit)userTask.RepeatTime.Value switch
            {
                TimeUnit.Minutes => executionDate.AddMinutes(userTask.RepeatValue.Value),
                TimeUnit.Hour => executionDate.AddHours(userTask.RepeatValue.Value),
                TimeUnit.Day => executionDate.AddDays(userTask.RepeatValue.Value),
                _ => null,
            };
        }

        /// <summary>
        /// Reads the seven-character weekday mask. Position i maps to DayOfWeek (i+5)%7, so
        /// position 0 is Friday. For example, "0100100" gives [Saturday, Tuesday], ordered by mask
        /// position.
        /// </summary>
        private static List<DayOfWeek> ConvertWeek(ScheduledUserTaskDto userTask)
        {
            List<DayOfWeek> days = [];

            for (int i = 0; i <= userTask.WeekDaysStr.Length - 1; i++)
            {
                if (userTask.WeekDaysStr.Substring(i, 1) == "1")
                {
                    days.Add((DayOfWeek)((i + 5) % 7));
                }
            }

            return days;
        }
    }
}
