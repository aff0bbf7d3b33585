/*
 * Queues email rows in Gn_Email_Center, records the outcome of each send attempt, and lists emails
 * by whether they have been sent. InsertAsync can target another database and assigns the next
 * code itself. UpdateAsync writes the send date, send time and last error for a code, and
 * GetAllAsync pages through the SELECT built by GetSql. A row counts as sent once SendReciveDate
 * holds a value.
 */
using Dapper;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.General;
using RENNOTIA.Valtelix.Application.DTOs.General.EmailCenter;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.General;
using System.Threading.Tasks;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.General;

internal sealed class EmailCenterRepository : GenericRepository, IEmailCenterRepository
{
    public EmailCenterRepository(IConnectionContext connectionContext) : base(connectionContext)
    {
    }

    public async Task InsertAsync(EMailCenter entity, string? database = null)
    {
        // The same database prefix goes on both the MAX lookup and the INSERT target, so the code
        // is numbered within the table that receives the row. The @ names bind to EMailCenter
        // properties, and Code comes back through the output binding.
        string sql = $"""
            SET @Code = (SELECT ISNULL(MAX(Code),0)+1 FROM {(database.IsNotEmpty() ? database + ".." : "")}Gn_Email_Center)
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
               @ReportParameters)
            """;

        await _connectionContext.ExecuteAsync(sql,
            new DynamicParameters(entity).Output(entity, x => x.Code));
    }

    /// <summary>
    /// Any of the three values may be null; a null error sets LastError to NULL.
    /// </summary>
    public async Task UpdateAsync(long code, string? error, string? sendDateLocal, string? sendTime)
    {
        string sql = $"""
            UPDATE Gn_Email_Center
            SET SendReciveDate = @SendDateLocal,
               SendReciveTime = @SendTime,
               LastError = @Error
            WHERE Code = @Code
            """;

        await _connectionContext.ExecuteAsync(sql, new
        {
            Error = error,
            SendDateLocal = sendDateLocal,
            SendTime = sendTime,
            Code = code,
        });
    }

    public async Task<ResultSet<EmailDto>> GetAllAsync(
        bool? isSent = null,
        string? filter = null, string? sort = null, int pageNo = -1)
    {
        string sql = GetSql(isSent);
        return await GetAllAsync<EmailDto>(sql, filter, pageNo, sort);
    }

    /// <summary>
    /// When isSent is null no filter is added; true keeps rows that have a SendReciveDate, and
    /// false keeps rows without one. At most one of the two clauses can appear.
    /// </summary>
    private string GetSql(bool? isSent = null)
    {
        return $"""
            SELECT 
               Code,
               SendReceiveDateLocal = SendReciveDate,
               SendReceiveTime = SendReciveTime,
               Message = MsgText,
               EmailAddress,
               ReportCode,
               ReportParameters
            FROM Gn_Email_Center
            WHERE 1=1
            {(isSent == true? "AND SendReciveDate IS NOT NULL": "")}
            {(isSent == false? "AND SendReciveDate IS NULL": "")}
            """;       
    }

}
