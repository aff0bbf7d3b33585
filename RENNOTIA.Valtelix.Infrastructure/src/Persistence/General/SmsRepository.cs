/*
 * Reads and writes SMS queue rows in the Gn_SmsCenter table with Dapper, through the connection
 * context inherited from GenericRepository. InsertAsync picks the next Code itself and writes it
 * back to the entity. UpdateAsync marks a row as sent and stores its send result. DeleteAsync
 * removes rows by code, and GetAllAsync pages a joined read query that can be narrowed to one
 * state. Only InsertAsync can target another database, through DatabasePrefix.
 */
using RENNOTIA.Valtelix.Application.Responses;
using Dapper;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.General;
using RENNOTIA.Valtelix.Application.Contracts.IServices;
using RENNOTIA.Valtelix.Application.DTOs.General.Sms;
using RENNOTIA.Valtelix.Application.Enums.General.Sms;
using RENNOTIA.Valtelix.Domain.Entities.SmsCenter;
using Utils;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.General;

internal sealed class SmsRepository(IConnectionContext connectionContext) : GenericRepository(connectionContext), ISmsRepository
{
    public async Task InsertAsync(Sms entity, string database = null)
    {
        // The next Code is MAX(Code)+1, or 1 on an empty table, computed in the same batch as the
        // insert. New rows always start in SmsState.Pending_Registration, with Priority 0,
        // DeliveryState 0 and CodeSmsService 1.
        var sql = $@"SET @Code = (SELECT ISNULL(MAX(Code),0)+1 FROM {DatabasePrefix(database)}Gn_SmsCenter)
INSERT INTO {DatabasePrefix(database)}Gn_SmsCenter
           (Code
           ,TelNo
           ,ActiveDate
           ,ActiveTime
           ,SmsState
           ,RegDate
           ,RegTime
           ,MsgText
           ,Priority
           ,DeliveryState
           ,CodeSmsService) 
    VALUES (@Code
           ,@MobileNo
           ,@ActiveDateLocal
           ,@ActiveTime
           ,{(int)SmsState.Pending_Registration}
           ,@RegDateLocal
           ,@RegTime
           ,@Message
           ,0
           ,0
           ,1)";

        // Output binds @Code as an output parameter, so after execution entity.Code holds the
        // number the batch chose.
        await _connectionContext.ExecuteAsync(sql, new DynamicParameters(entity).Output(entity, x => x.Code));
    }

    public async Task DeleteAsync(IEnumerable<long> codes)
    {
        string sql = "DELETE Gn_SmsCenter WHERE Code IN (" + codes.Join(",") + ")";
        await _connectionContext.ExecuteAsync(sql);
    }

    public async Task UpdateAsync(Sms entity)
    {
        var sql = $@"UPDATE Gn_SmsCenter 
   SET SmsState = {(int)SmsState.Sent} 
      ,SendReciveDate = @SendReceiveDateLocal
      ,SendReciveTime = @SendReceiveTime
      ,LastError = @Error
      ,ReturnID = @ReqId
 WHERE Code = @Code";

        await _connectionContext.ExecuteAsync(sql, new DynamicParameters(entity));
    }

    public async Task<ResultSet<SmsDto>> GetAllAsync(SmsState? state, string filter = null, string sort = null, int pageNo = -1)
    {
        sort ??= "Code";
        // The state filter is the only WHERE, appended after the FROM/OUTER APPLY text. A null
        // state returns every row.
        var sql = GetSql() + "\r\n" + (state.HasValue ? $"WHERE Sm.SmsState = {(int)state.Value}" : "");
        return await GetAllAsync<SmsDto>(sql, filter, pageNo, sort);
    }

    /// <summary>
    /// Brackets the name and doubles any ']' so it stays one identifier, then adds '..' for the
    /// default schema. For example, "Db]X" becomes "[Db]]X]..". A name that IsNotEmpty rejects
    /// gives an empty prefix, so the current database is used.
    /// </summary>
    private static string DatabasePrefix(string databaseName) =>
        databaseName.IsNotEmpty() ? "[" + databaseName.Replace("]", "]]") + "].." : "";

    /// <summary>
    /// OUTER APPLY with TOP 1 takes at most one V_TarafHesab row per mobile number, so duplicates
    /// there never multiply SMS rows. Messages with no match still appear, with a fixed fallback
    /// Name.
    /// </summary>
    private string GetSql() =>
        @"SELECT Sm.Code
      ,MobileNo = TelNo
      ,Name=isnull(th.FullName,N'ناشناس')
      ,Message = MsgText
      ,RegDateLocal = Sm.RegDate
      ,Sm.RegTime
      ,State = Sm.SmsState
      ,SendReceiveDateLocal = SendReciveDate
      ,SendReceiveTime = SendReciveTime
      ,Error = LastError
      ,ReqId = ReturnID
  FROM Gn_SmsCenter Sm
 OUTER APPLY ( 
               SELECT TOP 1 * FROM V_TarafHesab WHERE MobileNo = sm.TelNo               
             )Th   ";
}
