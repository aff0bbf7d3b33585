/*
 * Reads and writes alarm rows in Gn_Alarm, translating between the DTO and entity property names
 * and the table's column names in both directions. InsertAsync takes the next free code when none
 * is given and writes it back into the entity. UpdateAsync, ExpireAsync and DeleteAsync address a
 * row by code. Reads share the column aliases of GetSql, and GetAllAsync leaves filtering, sorting
 * and paging to GenericRepository.
 */
using Dapper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Domain.Entities.General;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.General;
using Utils;
using RENNOTIA.Valtelix.Application.DTOs.General.Alarm;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.General;

internal sealed class AlarmRepository : GenericRepository, IAlarmRepository
{
    public AlarmRepository(IConnectionContext connectionContext) : base(connectionContext) { }

    public async Task InsertAsync(Alarm entity)
    {
        // A Code of 0 or less makes the statement compute MAX(Code)+1, so a largest code of 41
        // gives 42 and an empty table gives 1. Dismissed always starts at 0.
        string sql = (entity.Code <= 0 ?
        "SET @Code = (SELECT ISNULL(MAX(Code),0)+1 FROM Gn_Alarm)" :
        "")
        + @"
INSERT INTO Gn_Alarm
           (Code
           ,AzDate
           ,TaDate
           ,AzTime
           ,TaTime
           ,Every
           ,LimitStr
           ,AlarmType
           ,RetryCount
           ,RetryType
           ,SnoozeOnMH
           ,SnoozeEvery
           ,RegDate
           ,Dismissed
           ,CodeUser)
     VALUES
           (@Code
           ,@FromDateLocal
           ,@ToDateLocal
           ,@FromTime
           ,@ToTime
           ,@MonthCount
           ,@WeekDays
           ,@CycleType
           ,@OnErrorRepeatTimeValue
           ,@OnErrorRepeatTimeUnit
           ,CASE 
               WHEN @RepeatTime = 1 THEN 2 
               WHEN @RepeatTime = 2 THEN 1
               ELSE NULL
            END
           ,@RepeatValue
           ,@RegDate
           ,0
           ,@UserCode)";

        // Output copies the final @Code back into entity.Code after execution, so the caller sees
        // a generated code.
        await _connectionContext.ExecuteAsync(sql, new DynamicParameters(entity).Output(entity, x => x.Code));
    }

    /// <summary>
    /// RegDate and Dismissed are not touched, so an edit keeps the registration date and dismissal
    /// state.
    /// </summary>
    public async Task UpdateAsync(Alarm entity)
    {
        string sql = @"UPDATE Gn_Alarm
   SET AzDate = @FromDateLocal
      ,TaDate = @ToDateLocal
      ,AzTime = @FromTime
      ,TaTime = @ToTime
      ,Every = @MonthCount
      ,LimitStr = @WeekDays
      ,AlarmType = @CycleType
      ,RetryCount = @OnErrorRepeatTimeValue
      ,RetryType = @OnErrorRepeatTimeUnit
      ,SnoozeOnMH = CASE 
                       WHEN @RepeatTime = 1 THEN 2 
                       WHEN @RepeatTime = 2 THEN 1
                       ELSE NULL
                    END
      ,SnoozeEvery = @RepeatValue
      ,CodeUser = @UserCode
 WHERE Code = @Code";

        await _connectionContext.ExecuteAsync(sql, new DynamicParameters(entity));
    }

    public async Task DeleteAsync(long code)
    {
        string sql = $@"DELETE FROM Gn_Alarm WHERE Code = {code}";
        await _connectionContext.ExecuteAsync(sql);
    }

    /// <summary>
    /// Returns null when no alarm has that code.
    /// </summary>
    public async Task<AlarmDto?> GetAsync(long code)
    {
        string sql = @$"{GetSql()}
WHERE Code = {code}";
        return await _connectionContext.QueryFirstOrDefaultAsync<AlarmDto>(sql);
    }

    /// <summary>
    /// Sort defaults to Code. A null or empty codes sequence adds no IN list, so every alarm
    /// passing the filter is returned, and pageNo -1 is passed to the base unchanged.
    /// </summary>
    public async Task<ResultSet<AlarmDto>?> GetAllAsync(IEnumerable<long>? codes, string? filter = null, string? sort = null, int pageNo = -1)
    {
        sort ??= nameof(AlarmDto.Code);
        string sql = GetSql() + @"
WHERE 1=1
" + ((codes?.Count() > 0) ? " AND Code IN (" + codes.Join(",") + ")" : "");

        return await base.GetAllAsync<AlarmDto>(sql, filter, pageNo, sort);
    }

    /// <summary>
    /// Ends the alarm now by setting its end date and time from the local clock; the start date and
    /// all other columns stay as they are.
    /// </summary>
    public async Task ExpireAsync(long code)
    {
        string sql = $"UPDATE Gn_Alarm SET TaDate = @ToDate,TaTime = @ToTime WHERE Code = {code}";
        await _connectionContext.ExecuteAsync(sql, new
        {
            ToDate = DateTime.Now.GetSystemDate(),
            ToTime = DateTime.Now.GetTime()
        });
    }

    /// <summary>
    /// RepeatTime and SnoozeOnMH map 1 and 2 the opposite way round: inserts and updates store
    /// RepeatTime 1 as 2 and 2 as 1, and this query swaps them back, so the value survives a round
    /// trip while anything else becomes NULL.
    /// </summary>
    private string GetSql() => @"SELECT Code
      ,FromDateLocal = AzDate
      ,ToDateLocal = TaDate
      ,FromTime = AzTime
      ,ToTime = TaTime
      ,MonthCount = Every
      ,WeekDaysStr = LimitStr
      ,CycleType = AlarmType
      ,OnErrorRepeatTimeValue = RetryCount
      ,OnErrorRepeatTimeUnit = RetryType
      ,RepeatTime = CASE 
                           WHEN SnoozeOnMH = 2 THEN 1 
                           WHEN SnoozeOnMH = 1 THEN 2
                           ELSE NULL 
                        END
      ,RepeatValue = SnoozeEvery
      ,LastExecuteDateLocal = LastSnoozeDate
      ,LastExecuteTime = LastSnooze
      ,RegDate
      ,CodeUser
      ,NextExecuteMinutes = SnoozeCycle
  FROM Gn_Alarm";
}
