/*
 * Reads and writes alarm rows in Gn_Alarm, mapping alarm property names to the table's column
 * names inside each SQL statement. Inserts and updates bind the entity's properties as parameters
 * through Dapper's DynamicParameters. GetSql supplies the shared SELECT that GetAsync and
 * GetAllAsync extend with a WHERE clause. RepeatTime and SnoozeOnMH use swapped codes, with 1 and
 * 2 exchanged, both on write and on read. ExpireAsync ends an alarm by moving its end date and
 * time to now while keeping the row.
 */
using Dapper;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.General;
using RENNOTIA.Valtelix.Application.DTOs.General.Alarm;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.General;
using Utils;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.General;

internal sealed class AlarmRepository(IConnectionContext connectionContext) : GenericRepository(connectionContext), IAlarmRepository
{
    
    public async Task InsertAsync(Alarm entity)
    {
        // When the entity's code is zero or negative, the batch first sets @Code to one more than
        // the highest stored code, which is 1 for an empty table. Otherwise the given code is
        // inserted as is. In both cases the CASE below stores RepeatTime 1 as SnoozeOnMH 2 and
        // RepeatTime 2 as 1.
        var sql =
            (entity.Code <= 0 ? "SET @Code = (SELECT ISNULL(MAX(Code),0)+1 FROM Gn_Alarm)" : "") + 
        """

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
                   ,@UserCode)
        """;
            
        // Output marks Code as an input/output parameter, and Dapper copies its final value back
        // into entity.Code after the command runs. This is how a generated code reaches the
        // caller.
        await _connectionContext.ExecuteAsync(sql,new DynamicParameters(entity).Output(entity, x => x.Code));
    }

    public async Task UpdateAsync(Alarm entity)
    {
        // Sets the same columns as InsertAsync, except that Code only selects the row and RegDate
        // and Dismissed are left unchanged.
        var sql =
            """
            UPDATE Gn_Alarm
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
             WHERE Code = @Code
            """;
        await _connectionContext.ExecuteAsync(sql,new DynamicParameters(entity));
    }

    public async Task DeleteAsync(long code) 
    {
        var sql = """
                  DELETE FROM Gn_Alarm WHERE Code = @Code
                  """;
        await _connectionContext.ExecuteAsync(sql,new { Code = code });
    }

    public async Task<AlarmDto> GetAsync(long code)
    {
        string sql =
            $"""
             {GetSql()}
             WHERE Code = @Code
             """;
        return await _connectionContext.QueryFirstOrDefaultAsync<AlarmDto>(sql,new { Code = code });
    }

    public async Task<ResultSet<AlarmDto>> GetAllAsync(IEnumerable<long> codes  ,string? filter = null, string? sort = null , int pageNo = -1)
    {
        // Sort defaults to Code. A non-empty codes list adds an IN filter built by joining the
        // numbers with commas; codes 3 and 8 give " AND Code IN (3,8)". A null or empty list
        // leaves only WHERE 1=1, which lets any later condition start with AND. Filtering, sorting
        // and paging are then left to the base GetAllAsync.
        sort ??= "Code";
        var sql = (GetSql() + 
                   """
                   
                   WHERE 1=1

                   """  
                   )+  (codes?.Count() > 0 ? " AND Code IN ("+ codes.Join(",") +")" : "");
        return await GetAllAsync<AlarmDto>(sql, filter, pageNo,sort);
    }

    public async Task ExpireAsync(long code)
    {
        var sql = """
                  UPDATE Gn_Alarm SET TaDate = @ToDate,TaTime = @ToTime WHERE Code = @Code
                  """;
        // The end date and time are set to the current local moment through the Utils
        // GetSystemDate and GetTime extensions, so the alarm's active range stops now.
        await _connectionContext.ExecuteAsync(sql,new
        {
            ToDate = DateTime.Now.GetSystemDate(),
            ToTime = DateTime.Now.GetTime(),
            Code = code
        });
    }

    /// <summary>
    /// Aliases rename table columns to DTO property names. The CASE turns SnoozeOnMH 2 and 1 back
    /// into RepeatTime 1 and 2, undoing the write mapping, and reads any other value as NULL.
    /// </summary>
    private string GetSql()
    {
        return """
               SELECT Code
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
                 FROM Gn_Alarm
               """;
    }
}
