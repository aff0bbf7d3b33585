/*
 * Persists auto-print report records in Gn_AutoPrintReports and queues print jobs in the AutoTasks
 * database's Gn_AutoTasks table, linked through CodeRef. InsertAsync writes both rows in one batch
 * and returns the queued task. A feature flag decides whether the user code comes from a mediator
 * query or from the web session table. ResendAsync re-queues the newest task for a report and
 * raises its resend counter, while the other methods read, update or delete records by code.
 * Session and database values come from the token helper's login info.
 */
using Dapper;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.General;
using RENNOTIA.Valtelix.Application.DTOs.General.AutoPrint;
using RENNOTIA.Valtelix.Application.DTOs.General.AutoPrintReports;
using RENNOTIA.Valtelix.Application.DTOs.WebSession;
using RENNOTIA.Valtelix.Application.Enums;
using RENNOTIA.Valtelix.Application.Features.Extended.Token.Queries;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Shared.Common.Constants;
using Utils;
using MediatR;
using Microsoft.FeatureManagement;
using RENNOTIA.Valtelix.Domain.Entities.General;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.General;

internal sealed class AutoPrintReportsRepository(IConnectionContext connectionContext,
    ITokenHelper tokenHelper, IMediator mediator, IFeatureManager featureManager)
                   : GenericRepository(connectionContext), IAutoPrintReportsRepository
{
    private ITokenHelper _tokenHelper = tokenHelper;
    private IMediator _mediator = mediator;
    private IFeatureManager _featureManager = featureManager;

    public async Task<AutoTaskDto> InsertAsync(AutoPrintReports entity)
    {
        // When the UseLocalValtelixDb flag is on, the user code is fetched through the mediator
        // and written into the SQL. When it is off, the SQL reads the user code from the web
        // session table by SessionId.
        bool useLocalDb = await _featureManager.IsEnabledAsync("UseLocalValtelixDb");
        var sql = "";
        if (useLocalDb)
        {
            // LoginInfo must be set here, and the user code taken from this result falls back to 0
            // when the result or its data is missing.
            var result = await _mediator.Send(new GetUserCodeAndDbNameBySessionQuery { SessionId = _tokenHelper.LoginInfo!.SessionId });
            // The batch inserts the report row and captures its identity with SCOPE_IDENTITY. It
            // then inserts one task for each Gn_AutoPrint row whose Code equals @CodeAutoPrint,
            // sending it through OUTPUT into a table variable that is selected back. DataBaseName
            // is the current connection's database, found in sysprocesses by @@SPID.
            sql = $@"Declare @AutoPrintReportCode int;
Declare @AutoTask table
(
    Code int,
    AutoPrintReportsCode int,
    SessionId nvarchar(50),
    ReportParams nvarchar(max),
    SendDateTime datetime,
    DueDateTime datetime,
    DataBaseName sysname,
    UserCode int NULL
);

-- 1) Insert AutoPrintReports
Insert Into Gn_AutoPrintReports
(
    CodeAutoPrint,
    ResendCount,
    IdFactor,
    CodeYear,
    SendDateTime
)                     
Values
(
    @CodeAutoPrint,
    @ResendCount,
    @IdFactor,
    @CodeYear,
    GETDATE()
);
Set @AutoPrintReportCode = SCOPE_IDENTITY();

-- 2) Insert AutoTask
Insert Into AutoTasks..Gn_AutoTasks
(
    SpoolerIp,
    DataBaseName,
    CodeRef,
    SessionId,
    ReportParams,
    UserCode,
    SendDateTime,
    DueDateTime,
    DoneState
)
Output
    Inserted.Code,
    @AutoPrintReportCode,
    Inserted.SessionId,
    Inserted.ReportParams,
    Inserted.SendDateTime,
    Inserted.DueDateTime,
    Inserted.DataBaseName,
    Inserted.UserCode
Into @AutoTask
Select
    space(0),
    (Select db_name(dbid) From master..sysprocesses where spid=@@SPID),
    @AutoPrintReportCode,
    @SessionId,
    @ReportParams,
    UserCode={result?.Data?.UserCode ?? 0},
    GETDATE(),
    @DueDateTime,
    1
From Gn_AutoPrint
Where Code = @CodeAutoPrint;
Select * From @AutoTask;";

            // If the printer code matches no Gn_AutoPrint row, no task is inserted and the final
            // select is empty, so default is returned. More than one matching row makes
            // QuerySingleOrDefault throw.
            return await _connectionContext.QuerySingleOrDefaultAsync<AutoTaskDto>(sql, entity);
        }

        if (!useLocalDb)
        {
            // This is the same batch, except that the user code is read from the web session table
            // in the WebSessionDBO.dbo database with NOLOCK.
            sql = $@"Declare @AutoPrintReportCode int;
Declare @AutoTask table
(
    Code int,
    AutoPrintReportsCode int,
    SessionId nvarchar(50),
    ReportParams nvarchar(max),
    SendDateTime datetime,
    DueDateTime datetime,
    DataBaseName sysname,
    UserCode int NULL
);

-- 1) Insert AutoPrintReports
Insert Into Gn_AutoPrintReports
(
    CodeAutoPrint,
    ResendCount,
    IdFactor,
    CodeYear,
    SendDateTime
)                     
Values
(
    @CodeAutoPrint,
    @ResendCount,
    @IdFactor,
    @CodeYear,
    GETDATE()
);
Set @AutoPrintReportCode = SCOPE_IDENTITY();

-- 2) Insert AutoTask
Insert Into AutoTasks..Gn_AutoTasks
(
    SpoolerIp,
    DataBaseName,
    CodeRef,
    SessionId,
    ReportParams,
    UserCode,
    SendDateTime,
    DueDateTime,
    DoneState
)
Output
    Inserted.Code,
    @AutoPrintReportCode,
    Inserted.SessionId,
    Inserted.ReportParams,
    Inserted.SendDateTime,
    Inserted.DueDateTime,
    Inserted.DataBaseName,
    Inserted.UserCode
Into @AutoTask
Select
    space(0),
    (Select db_name(dbid) From master..sysprocesses where spid=@@SPID),
    @AutoPrintReportCode,
    @SessionId,
    @ReportParams,
    (Select UserCode From {WebSessionDBO.dbo}.Gn_WebSessions WITH(NOLOCK) where SessionId=@SessionId),
    GETDATE(),
    @DueDateTime,
    1
From Gn_AutoPrint
Where Code = @CodeAutoPrint;
Select * From @AutoTask;";

            return await _connectionContext.QuerySingleOrDefaultAsync<AutoTaskDto>(sql, entity);
        }

        return new();
    }

    public async Task UpdateAsync(AutoPrintReports entity)
    {
        // Unlike InsertAsync, SendDateTime here comes from the entity rather than the server
        // clock.
        var sql = @" Update Gn_AutoPrintReports Set CodeAutoPrint=@CodeAutoPrint, 
                                                            Url=@Url, 
                                                            ResendCount=@ResendCount, 
                                                            ReportParams=@ReportParams, 
                                                            DoneState=@DoneState, 
                                                            SendDateTime=@SendDateTime
                            Where Code=@Code ";

        await _connectionContext.ExecuteAsync(sql, entity);
    }

    public async Task DeleteAsync(long code)
    {
        var sql = $@"DELETE FROM Gn_AutoPrintReports WHERE Code = {code}";

        await _connectionContext.ExecuteAsync(sql);
    }

    public async Task ResendAsync(long code, int? doneState = null)
    {
        // Copies the latest task for this report in the login's database, swapping in the caller's
        // session, a fresh send time and the given DoneState. The due time is not copied. The
        // resend counter then rises, with null treated as 0, so null becomes 1. If no prior task
        // exists, nothing is queued but the counter still rises.
        var sql = $@"INSERT INTO AutoTasks..Gn_AutoTasks ( 
   SpoolerIp, 
   DataBaseName, 
   CodeRef, 
   SessionId, 
   ReportParams, 
   UserCode, 
   SendDateTime,
   DoneState
   )  
SELECT TOP 1 
   SpoolerIp, 
   DataBaseName, 
   CodeRef, 
   @SessionId, 
   ReportParams, 
   UserCode, 
   GetDate(),
   @DoneState
FROM AutoTasks..Gn_AutoTasks 
WHERE CodeRef={code} 
   AND DataBaseName=@DataBaseName 
ORDER BY SendDateTime desc 
UPDATE Gn_AutoPrintReports SET ResendCount = ISNULL(ResendCount,0)+1 WHERE Code = {code}";

        await _connectionContext.ExecuteAsync(sql, new
        {
            DoneState = doneState,
            SessionId = _tokenHelper.LoginInfo!.SessionId,
            DataBaseName = _tokenHelper.LoginInfo.Database
        });
    }

    public async Task<AutoPrintReportsDto?> GetAsync(long code)
    {
        string sql = $@"{GetSql()}
WHERE Code = {code}";

        return await _connectionContext.QueryFirstOrDefaultAsync<AutoPrintReportsDto?>(sql);
    }

    public async Task<ResultSet<AutoPrintReportsDto>> GetAllAsync(string? filter = null, string? sort = null, int pageNo = -1)
    {
        // Sorting defaults to Code when none is given.
        sort ??= "Code";
        var sql = GetSql() + @"
WHERE 1=1";

        return await GetAllAsync<AutoPrintReportsDto>(sql, filter, pageNo, sort);
    }

    public async Task<long> GetLastCodeAsync(long invoiceSerial, short fiscalYear, int printerCode)
    {
        var sql = $@"SELECT TOP 1 Code
FROM Gn_AutoPrintReports
WHERE CodeAutoPrint = {printerCode}
   AND IdFactor = {invoiceSerial}
   AND CodeYear = {fiscalYear}
ORDER BY Code DESC";

        // Returns 0 when no report matches, because a null scalar converts to the default.
        return await _connectionContext.ExecuteScalarAsync<long>(sql);
    }

    public async Task<AutoTaskDto> GetLastAutoTaskAsync(long codeRef, string databaseName)
    {
        var sql = $@"SELECT TOP 1
    Code,
    CodeRef        AS AutoPrintReportsCode,
    SessionId,
    ReportParams,
    SendDateTime,
    DataBaseName,
    UserCode
FROM AutoTasks..Gn_AutoTasks
WHERE CodeRef = {codeRef}
  AND DataBaseName = @DataBaseName
ORDER BY SendDateTime DESC";

        // Returns null when no task exists for that reference and database.
        return await _connectionContext.QuerySingleOrDefaultAsync<AutoTaskDto>(sql, new { DataBaseName = databaseName });
    }

    public async Task<byte> GetPrintCountByInvoiceSerialAsync(byte printType, long invoiceSerial, short fiscalYear)
    {
        // Yields the next print number as the latest matching report's ResendCount plus one, so 2
        // becomes 3. It gives 0 when no report matches or the count is null.
        var sql = $@"SELECT TOP 1 
   ResendCount = (ResendCount + 1)
FROM Gn_AutoPrintReports T1
INNER JOIN Gn_AutoPrint T2 ON T1.CodeAutoPrint = T2.Code
WHERE T2.PrintType = {printType} AND IdFactor = {invoiceSerial} AND CodeYear = {fiscalYear}
ORDER BY T1.Code DESC";

        return await _connectionContext.ExecuteScalarAsync<byte>(sql);
    }

    private string GetSql()
    {
        return $@"Select * From Gn_AutoPrintReports";
    }

    public async Task<bool> UpdateDoneState(int autoTasksCode, short? doneState)
    {
        var sql = $@"UPDATE AutoTasks..Gn_AutoTasks SET DoneState=@DoneState WHERE Code=@Code";

        // True when at least one task row was updated.
        return await _connectionContext.ExecuteAsync(sql, new { DoneState = doneState, Code = autoTasksCode }) > 0;
    }
}
