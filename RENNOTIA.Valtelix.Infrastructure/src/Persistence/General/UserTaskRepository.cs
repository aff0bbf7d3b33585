/*
 * Stores and reads user tasks in Gn_TaskList, with their alarm, correspondent, template and
 * condition rows, through Dapper calls on the connection context taken over from
 * GenericRepository. Inserts and updates write the task row first and then write each condition
 * into Gn_TaskList_Condition under the task's code, so the task code must be settled before
 * conditions are written. Reads share one SELECT built in GetSql, which can point at another
 * database, and then attach two condition lists to each task: the three conditions stored as
 * columns on the task row, and the rows of the condition table. SendOnMinHour holds TimeType with
 * 1 and 3 swapped, and both writes and reads apply that same swap.
 */
using Dapper;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.General;
using RENNOTIA.Valtelix.Application.DTOs.General.UserTask;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.General.UserTaskAggregate;
using RENNOTIA.Valtelix.Domain.Enums.General;
using RENNOTIA.Shared.Common.Utils;


namespace RENNOTIA.Valtelix.Infrastructure.Persistence.General
{
    internal sealed class UserTaskRepository : GenericRepository, IUserTaskRepository
    {
        private readonly ITokenHelper _tokenHelper;



        public UserTaskRepository(IConnectionContext connectionContext,
            ITokenHelper tokenHelper)
            : base(connectionContext)
        {
            _tokenHelper = tokenHelper;
        }



        public async Task InsertAsync(UserTask entity)
        {
            string sql = $@"{(entity.Code <= 0 ? "SET @Code = (SELECT ISNULL(MAX(code),0)+1 FROM Gn_TaskList)" : "")}
INSERT INTO Gn_TaskList(
   Code,
   Name,
   RegDate,
   IsActive,
   TextTemplate,
   RunOn,
   CodeAlarm,
   Dsc,
   CndFieldL1,
   CndOpL1,
   CndValueL1,
   AndOr2,
   CndFieldL2,
   CndOpL2,
   CndValueL2,
   AndOr3,
   CndFieldL3,
   CndOpL3,
   CndValueL3,
   SendOnCount,
   SendOnMinHour,
   SendAfterBefor,
   SendAfterDoc,
   CodeType,
   UserNotify,
   RunState,
   PerHourMinute,
   ActionType,
   ReportCode,
   ReportParameters)
VALUES(
   @Code,
   @Name,
   @RegDateLocal,
   @IsActive,
   @SmsTemplateCode,
   @TriggerType,
   @AlarmCode,
   @Summary,
   @ConditionField1,
   @ConditionOperator1,
   @ConditionValue1,
   @LogicOperator1,
   @ConditionField2,
   @ConditionOperator2,
   @ConditionValue2,
   @LogicOperator2,
   @ConditionField3,
   @ConditionOperator3,
   @ConditionValue3,
   @ValueType,
   CASE 
       WHEN @TimeType = 1 THEN 3
       WHEN @TimeType = 3 THEN 1
       ELSE @TimeType
   END,
   @BeforeAfterType,
   @Type,
   @SendType,
   @DestinationCorrespondentCode,
   @RunState,
   0,
   @ActionType,
   @ReportCode,
   @ReportParameters)";

            // Output(entity, x => x.Code) makes @Code an output parameter, so after the command
            // runs Dapper writes the code chosen in SQL back into entity.Code. The condition loop
            // below depends on that value.
            await _connectionContext.ExecuteAsync(sql, new DynamicParameters(entity).Output(entity, x => x.Code));

            // Insert Conditions
            if (entity.Conditions != null)
            {
                foreach (var condition in entity.Conditions)
                {
                    // Each condition takes the task's code as its parent. For a new task, this is
                    // only the real code because of the output step above.
                    condition.SetParentCode(entity.Code);
                    await InsertConditionAsync(condition);
                }
            }
        }



        /// <summary>
        /// Updates the task row matched by Code. RegDate, CodeAlarm, RunState and PerHourMinute are
        /// left out of SET, so they keep the values written at insert. Conditions are then replaced
        /// as a whole rather than merged.
        /// </summary>
        public async Task UpdateAsync(UserTask entity)
        {
            string sql = @"UPDATE Gn_TaskList 
SET Name = @Name,
   IsActive = @IsActive,
   TextTemplate = @SmsTemplateCode,
   RunOn = @TriggerType,
   Dsc = @Summary,
   CndFieldL1 = @ConditionField1,
   CndOpL1 = @ConditionOperator1,
   CndValueL1 = @ConditionValue1,
   AndOr2 = @LogicOperator1,
   CndFieldL2 = @ConditionField2,
   CndOpL2 = @ConditionOperator2,
   CndValueL2 = @ConditionValue2,
   AndOr3 = @LogicOperator2,
   CndFieldL3 = @ConditionField3,
   CndOpL3 = @ConditionOperator3,
   CndValueL3 = @ConditionValue3,
   SendAfterDoc = @Type,
   SendOnCount = @ValueType,
   SendOnMinHour = 
       CASE 
           WHEN @TimeType = 1 THEN 3
           WHEN @TimeType = 3 THEN 1
           ELSE @TimeType
       END,
   SendAfterBefor = @BeforeAfterType,
   CodeType = @SendType,
   UserNotify = @DestinationCorrespondentCode,
   ActionType = @ActionType,
   ReportCode = @ReportCode,
   ReportParameters = @ReportParameters
WHERE Code = @Code";

            await _connectionContext.ExecuteAsync(sql, new DynamicParameters(entity));
            // This runs whether or not Conditions is null, so passing a null list clears every
            // stored condition of the task.
            await DeleteConditionAsync(entity.Code);

            // Update Conditions (Delete old and insert new)
            if (entity.Conditions != null)
            {
                foreach (var condition in entity.Conditions)
                {
                    condition.SetParentCode(entity.Code);
                    await InsertConditionAsync(condition);
                }
            }
        }



        /// <summary>
        /// Changes only the IsActive column of one task. The flag becomes a number through the
        /// ToInt extension, and a code with no matching row changes nothing.
        /// </summary>
        public async Task UpdateStateAsync(int code, bool isActive)
        {
            string sql = $@"UPDATE Gn_TaskList SET IsActive={isActive.ToInt(-1)} WHERE Code = {code}";
            await _connectionContext.ExecuteAsync(sql);
        }



        public async Task DeleteAsync(int code)
        {
            // The task's condition rows are removed before the task row itself.
            await DeleteConditionAsync(code);

            string sql = $@"DELETE FROM Gn_TaskList WHERE Code = {code}";
            await _connectionContext.ExecuteAsync(sql);
        }



        /// <summary>
        /// Returns null when no task has this code. Otherwise it runs two more queries: one for the
        /// three column-stored conditions and one for the condition-table rows.
        /// </summary>
        public async Task<UserTaskDto?> GetAsync(int code)
        {
            string sql = GetSql(code: code);
            var dtos = await _connectionContext.QueryFirstOrDefaultAsync<UserTaskDto>(sql);
            if (dtos == null)
                return null;
            dtos.Conditions = await GetConditionsAsync(code: code);
            dtos.ConditionsNew = await GetConditionsNewAsync(taskCode: code);
            return dtos;
        }



        public async Task<ResultSet<UserTaskDto>> GetAllAsync(UserTaskTriggerType? triggerType = null, int? eventUserCode = null,
            string? filter = null, string? sort = null, int pageNo = -1, string? database = null)
        {
            // GetSql ends with WHERE 1=1, so each optional filter here is simply appended as an
            // AND clause. The user filter keeps tasks whose alarm belongs to eventUserCode and
            // also tasks whose alarm user is NULL or 0.
            string sql = $@"{GetSql(database: database)}
{(triggerType.HasValue ? $"AND RunOn={(int)triggerType.Value}" : "")}
{(eventUserCode.HasValue ? $"AND (A.CodeUser={eventUserCode} OR ISNULL(A.CodeUser,0)=0)" : "")}";

            // Filtering, paging and sorting are left to the base GetAllAsync, which receives the
            // already filtered SQL.
            var resultset = await GetAllAsync<UserTaskDto>(sql, filter, pageNo, sort);

            // تكميل جدول الشروط
            foreach (var item in resultset.Result)
            {
                // Each task in the page adds two condition queries, both aimed at the same
                // database prefix as the main query.
                item.Conditions = await GetConditionsAsync(database: database, code: item.Code);
                item.ConditionsNew = await GetConditionsNewAsync(taskCode: item.Code, database: database);
            }

            return resultset;
        }



        public async Task<long> GetAlarmCodeAsync(int code)
        {
            string sql = $@"SELECT CodeAlarm FROM Gn_TaskList WHERE Code = {code}";
            return await _connectionContext.ExecuteScalarAsync<long>(sql);
        }



        public async Task<ResultSet<ScheduledUserTaskDto>> GetAllScheduledUserTaskAsync()
        {
            // A task is due only when all of these hold: its alarm is not dismissed, RunOn is 1,
            // it is active, its start date is today or earlier, and its end date is empty or not
            // yet passed. TaTime is compared with the current clock time only when the end date is
            // today or empty. The inner join to GN_SmsDefaults drops tasks whose template row is missing,
            // whereas GetSql keeps them through a left join.
            string sql = $@"SELECT SendType = CodeType
      ,SmsTemplateCode = TextTemplate
      ,DestinationCorrespondentCode = UserNotify
      ,DestinationCorrespondentMobile = Cr.MobileNo
      ,DestinationCorrespondentEmail = Cr.Email
      ,MessageTemplate = St.Message
      ,Type = SendAfterDoc
      ,ValueType = SendOnCount
      ,TimeType = CASE 
                            WHEN SendOnMinHour = 3 THEN 1
                            WHEN SendOnMinHour = 1 THEN 3
                            ELSE SendOnMinHour
                           END
      ,BeforeAfterType = SendAfterBefor
      ,CycleType = AlarmType
      ,WeekDaysStr = LimitStr
      ,StartDateTimeLocal = AzDate + ' ' + AzTime
      ,EndDateTimeLocal = ISNULL(TaDate,'') + ' ' + ISNULL(Tatime,'') Collate Arabic_CI_AS
      ,LastExecutionDateTimeLocal = ISNULL(LastSnoozeDate,'') + ' ' + ISNULL(LastSnooze,'')
      ,NextExecutionMinutesCount = SnoozeCycle
      ,Code = T.Code
      ,ActionType = ISNULL(ActionType,0)
      ,ReportCode
      ,ReportParameters
      ,RepeatTime = CASE 
                           WHEN SnoozeOnMH = 2 THEN 1 
                           WHEN SnoozeOnMH = 1 THEN 2
                           ELSE NULL 
                        END
      ,RepeatValue = SnoozeEvery
      ,ExecutionEvery = Every
  FROM Gn_TaskList T
 INNER JOIN Gn_Alarm A On T.CodeAlarm = A.Code
  LEFT JOIN TarafH Cr ON Cr.Code = T.UserNotify
 INNER JOIN GN_SmsDefaults St ON St.Code = T.TextTemplate
 WHERE Dismissed=0
   AND RunOn=1 
   AND T.IsActive=1
   AND (TaDate IS NULL OR LEN(TaDate) = 0 OR dbo.Fn_Gn_GetDate10(TaDate) >= '{DateExtensions.GetSystemDate(DateTime.Now)}')
   AND (TaTime IS NULL OR LEN(TaTime) = 0 OR TaTime >= '{DateExtensions.GetFullTime(DateTime.Now)}'
        OR (LEN(TaDate) > 0 AND dbo.Fn_Gn_GetDate10(TaDate) > '{DateExtensions.GetSystemDate(DateTime.Now)}'))
   AND dbo.Fn_Gn_GetDate10(AzDate) <= '{DateExtensions.GetSystemDate(DateTime.Now)}'";

            // Neither a filter nor a sort is passed, and pageNo is given as 0 to the base
            // GetAllAsync.
            var resultset = await GetAllAsync<ScheduledUserTaskDto>(sql, null, 0);
            foreach (var item in resultset.Result)
            {
                // Scheduled tasks get only the condition-table rows, and they are stored in
                // Conditions. The three column-stored conditions are not read here.
                item.Conditions = await GetConditionsNewAsync(taskCode: item.Code);
            }

            return resultset;
        }



        /// <summary>
        /// Records the last run date and time and the minute count for the next run on the Gn_Alarm
        /// row linked to the task through CodeAlarm. A null nextExecutionMinutesCount writes NULL
        /// into SnoozeCycle.
        /// </summary>
        public async Task UpdateNextExecutionAsync(string lastExecutionDate, string lastExecutionTime, int? nextExecutionMinutesCount, int code)
        {
            string sql = @"UPDATE T1
   SET T1.LastSnoozeDate = @LastExecutionDate
      ,T1.LastSnooze = @LastExecutionTime
      ,T1.SnoozeCycle = @NextExecutionMinutesCount
  FROM Gn_Alarm T1
 INNER JOIN Gn_TaskList T2 ON T1.Code = T2.CodeAlarm
 WHERE T2.Code = @Code";
            await _connectionContext.ExecuteAsync(sql, new { LastExecutionDate = lastExecutionDate, LastExecutionTime = lastExecutionTime, NextExecutionMinutesCount = nextExecutionMinutesCount, Code = code });
        }



        public async Task<bool> IsActiveEntityExistsAsync(UserTaskTriggerType triggerType, int eventUserCode)
        {
            // Counts active tasks with the given trigger whose alarm belongs to the user or to no
            // user, the same user rule used in GetAllAsync. Because of the inner join, tasks
            // without an alarm row are never counted.
            string sql = $@"SELECT COUNT(*) 
FROM Gn_TaskList T
INNER JOIN Gn_Alarm A ON T.CodeAlarm = A.Code
WHERE 1=1
   AND T.IsActive = 1
   AND T.RunOn = {(int)triggerType}
   AND (A.CodeUser={eventUserCode} OR ISNULL(A.CodeUser,0)=0)";

            return (await _connectionContext.ExecuteScalarAsync<long>(sql)) > 0;
        }



        // 🔧 Helpers -------------------------------------------------------
        private static string DatabasePrefix(string? database)
        {
            // For a database named Sales this returns "[Sales]..", so tables resolve through that
            // database's default schema. Any closing bracket in the name is doubled, so a]b gives
            // "[a]]b]..". When IsNotEmpty is false, the prefix is empty and tables resolve in the
            // current database.
            return database.IsNotEmpty() ? "[" + database!.Replace("]", "]]") + "].." : "";
        }



        /// <summary>
        /// Shared SELECT for GetAsync and GetAllAsync, ending in WHERE 1=1 so callers can append
        /// AND clauses. The inner join to Gn_Alarm drops tasks that have no alarm row. The left
        /// joins keep tasks that lack a correspondent or template, with those columns null.
        /// RepeatTime swaps SnoozeOnMH 1 and 2 and gives NULL for any other value. EventUserCode
        /// reports 0 when the alarm has no user.
        /// </summary>
        private string GetSql(string? database = null, int? code = null)
        {
            return $@"SELECT 
   T.Code,
   T.Name,
   RegDateLocal = T.RegDate,
   T.IsActive,
   SmsTemplateCode = TextTemplate,
   SmsTemplateName = Tm.Title,
   TriggerType = RunOn,
   EventUserCode = ISNULL(A.CodeUser,0),
   DestinationCorrespondentCode = UserNotify,
   DestinationCorrespondentMobile = Cr.MobileNo,
   DestinationCorrespondentEmail = Cr.Email,
   AlarmCode = CodeAlarm,
   Summary = Dsc,
   ValueType = SendOnCount,
   TimeType = 
       CASE 
           WHEN SendOnMinHour = 3 THEN 1
           WHEN SendOnMinHour = 1 THEN 3
           ELSE SendOnMinHour
       END,
   BeforeAfterType = SendAfterBefor,
   Type = SendAfterDoc,
   SendType = CodeType,
   CycleType = AlarmType,
   FromDateTimeLocal = AzDate + ' ' + AzTime,
   ToDateTimeLocal = ISNULL(TaDate,'') + ' ' + ISNULL(Tatime,'') Collate Arabic_CI_AS,
   WeekDaysStr = LimitStr,
   MonthCount = Every,
   OnErrorRepeatTimeValue = RetryCount,
   OnErrorRepeatTimeUnit = RetryType,
   RepeatTime = 
       CASE 
           WHEN SnoozeOnMH = 2 THEN 1 
           WHEN SnoozeOnMH = 1 THEN 2
           ELSE NULL 
       END,
   RepeatValue = SnoozeEvery,
   LastExecutionDateTimeLocal = ISNULL(LastSnoozeDate,'') + ' ' + ISNULL(LastSnooze,''),
   NextExecutionMinutesCount = SnoozeCycle,
   ActionType = ISNULL(ActionType,0),
   ReportCode,
   ReportParameters
FROM {DatabasePrefix(database)}Gn_TaskList T
INNER JOIN {DatabasePrefix(database)}Gn_Alarm A On T.CodeAlarm = A.Code
LEFT JOIN {DatabasePrefix(database)}TarafH Cr ON Cr.Code = T.UserNotify
LEFT JOIN {DatabasePrefix(database)}GN_SmsDefaults Tm ON Tm.Code = T.TextTemplate
WHERE 1=1
   {(code.HasValue ? $"AND T.Code={code}" : "")}";
        }




        /// <summary>
        /// Turns the three condition column sets of a task row into three rows with UNION ALL. The
        /// first row's LogicalOperatorType is fixed at 0, AndOr2 joins condition 2 to condition 1,
        /// and AndOr3 joins condition 3 to condition 2. Rows whose Field is the default value are
        /// dropped, so a task that uses only the first condition yields one item. The result is a
        /// list even when nothing matches.
        /// </summary>
        private async Task<IEnumerable<UserTaskConditionDto>?> GetConditionsAsync(string? database = null, int? code = null)
        {
            string sql = $@"SELECT 
   LogicalOperatorType = 0,
   Field = CndFieldL1,
   OperatorType = CndOpL1,
   Value = CndValueL1
FROM {DatabasePrefix(database)}Gn_TaskList T    
WHERE 1=1 
{(code.HasValue ? $"AND Code={code}" : "")}
UNION ALL
SELECT 
   LogicalOperatorType = AndOr2,
   Field = CndFieldL2,
   OperatorType = CndOpL2,
   Value = CndValueL2
FROM {DatabasePrefix(database)}Gn_TaskList T    
WHERE 1=1 
{(code.HasValue ? $"AND Code={code}" : "")}
UNION ALL
SELECT 
   LogicalOperatorType = AndOr3,
   Field = CndFieldL3,
   OperatorType = CndOpL3,
   Value = CndValueL3
FROM {DatabasePrefix(database)}Gn_TaskList T    
WHERE 1=1 
{(code.HasValue ? $"AND Code={code}" : "")}";

            var dtos = (await _connectionContext.QueryAsync<UserTaskConditionDto>(sql));
            var list = new List<UserTaskConditionDto>();

            foreach (var item in dtos)
            {
                if (item.Field != default)
                {
                    list.Add(item);
                }
            }

            return list;
        }



        /// <summary>
        /// Uses the same largest-plus-one numbering on Gn_TaskList_Condition when Code is zero or
        /// negative. There is no output parameter here, so the code chosen in SQL does not flow
        /// back into entity.Code.
        /// </summary>
        private async Task InsertConditionAsync(UserTask_Condition entity)
        {
            string sql = $@"{(entity.Code <= 0 ? "SET @Code = (SELECT ISNULL(MAX(code),0)+1 FROM Gn_TaskList_Condition)" : "")}
INSERT INTO Gn_TaskList_Condition(
   Code,
   TaskCode,
   FieldName,
   FieldType,
   Operator,
   LogicalOperator,
   OperandValue1,
   OperandValue2)
VALUES(
   @Code,
   @TaskCode,
   @FieldName,
   @FieldType,
   @Operator,
   @LogicalOperator,
   @OperandValue1,
   @OperandValue2)";

            await _connectionContext.ExecuteAsync(sql, new DynamicParameters(entity));
        }



        private async Task DeleteConditionAsync(int taskCode)
        {
            // Removes every condition row of the task. UpdateAsync calls this before reinserting
            // conditions, and DeleteAsync calls it before deleting the task.
            string sql = $@"DELETE Gn_TaskList_Condition WHERE TaskCode = {taskCode}";
            await _connectionContext.ExecuteAsync(sql);
        }



        private async Task<IEnumerable<UserTaskConditionNewDto>?> GetConditionsNewAsync(int taskCode, string? database = null)
        {
            // Dapper maps all columns of the condition rows onto UserTaskConditionNewDto by name.
            // A task with no condition rows gives an empty sequence.
            string sql = @$"SELECT * FROM {DatabasePrefix(database)}Gn_TaskList_Condition WHERE TaskCode = {taskCode} ";
            return (await _connectionContext.QueryAsync<UserTaskConditionNewDto>(sql));
        }
    }
}
