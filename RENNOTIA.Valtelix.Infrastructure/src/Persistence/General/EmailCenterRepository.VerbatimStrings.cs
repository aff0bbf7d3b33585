/*
 * Queues and tracks outgoing emails in Gn_Email_Center: InsertAsync records a message with its
 * activation and registration times, UpdateAsync stamps the send outcome, and GetAllAsync lists
 * messages filtered by send state.
 */
using Utils;
using Dapper;
using RENNOTIA.Valtelix.Application.DTOs.General.EmailCenter;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.General;
using RENNOTIA.Valtelix.Domain.Entities.General;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.General;

internal sealed class EmailCenterRepository : GenericRepository, IEmailCenterRepository
{
    public EmailCenterRepository(IConnectionContext connectionContext)
                                : base(connectionContext)
    {
    }

    public async Task InsertAsync(EMailCenter entity, string? database=null)
    {
        // The optional database prefix is applied both to the MAX lookup and to the insert, so the
        // next code (max plus one, or 1 when empty) comes from the same table it is written to.
        string sql = $@"SET @Code = (SELECT ISNULL(MAX(Code),0)+1 FROM {(database.IsNotEmpty()?database + "..":"")}Gn_Email_Center)
INSERT INTO {(database.IsNotEmpty() ? database + ".." : "")}Gn_Email_Center(
   Code,
   MsgText,
   EmailAddress,
   ActiveDate,
   ActiveTime,
   RegDate,
   RegTime,
   ReportCode,
   ReportParameters)
VALUES(
   @Code,
   @Message,
   @EmailAddress,
   @ActiveDateLocal,
   @ActiveTime,
   @RegDateLocal,
   @RegTime,
   @ReportCode,
   @ReportParameters)";

        await _connectionContext.ExecuteAsync(sql, new DynamicParameters(entity).Output(entity, x => x.Code));
    }
    public async Task UpdateAsync(long code, string? error, string sendDateLocal, string sendTime)
    {
        string sql = $@"UPDATE Gn_Email_Center
SET SendReciveDate = @SendDateLocal,
   SendReciveTime = @SendTime,
   LastError = @Error
WHERE Code = @Code";

        // A null error is stored as NULL in LastError.
        await _connectionContext.ExecuteAsync(sql, new { Error = error, SendDateLocal = sendDateLocal, SendTime = sendTime, Code = code });
    }
    public async Task<ResultSet<EmailDto>> GetAllAsync(bool? isSent = null, string? filter=null, string? sort=null, int pageNo = -1)
    {
        var sql = GetSql(isSent);

        return await GetAllAsync<EmailDto>(sql, filter, pageNo, sort);
    }
    /// <summary>
    /// When isSent is null neither clause is added and every row is returned. True keeps rows that
    /// have a send date, and the clause guarded by Not() on the value keeps rows without one.
    /// </summary>
    private string GetSql(bool? isSent = null)
    {
        var result = $@"SELECT 
   Code,
   SendReceiveDateLocal = SendReciveDate,
   SendReceiveTime = SendReciveTime,
   Message = MsgText,
   EmailAddress,
   ReportCode,
   ReportParameters
FROM Gn_Email_Center
WHERE 1=1
{(isSent.HasValue && isSent.Value ? "AND SendReciveDate IS NOT NULL" : "")}
{(isSent.HasValue && isSent.Value.Not() ? "AND SendReciveDate IS NULL" : "")}";

        return result;
    }
}
