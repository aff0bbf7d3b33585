/*
 * Server-level administration for SQL Server databases, run through the shared connection
 * inherited from GenericRepository. It reads server facts such as the clock, the host, database
 * owners, sizes and counts. It keeps key/value settings as extended properties in master whose
 * names start with 'SysLk', restores and backs up databases, and probes the server's file system
 * through extended stored procedures. The restore methods first switch to master and kill the
 * other sessions in the target database before RESTORE runs. InsertLogAsync records actions
 * through the base log writer, using the user code from the token helper.
 */
using Dapper;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs;
using RENNOTIA.Valtelix.Application.Models;
using Utils;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence
{
    internal class MasterRepository : GenericRepository, IMasterRepository
    {
        /// <summary>
        /// Source of the logged-in user code for InsertLogAsync.
        /// </summary>
        private readonly ITokenHelper _tokenHelper;

        public MasterRepository(IConnectionContext connectionContext, ITokenHelper tokenHelper) : base(connectionContext)
        {
            _tokenHelper = tokenHelper;
        }

        public async Task<string> GetDbDateTimeAsync()
        {
            // Style 120 returns the server clock as yyyy-mm-dd hh:mi:ss text, independent of the
            // application host's clock.
            string sqlCommand = @"Select Convert(varchar(25),GETDATE(),120)";
            return await _connectionContext.ExecuteScalarAsync<string>(sqlCommand);
        }

        public async Task<string> GetDbUserNameAsync(string databaseName)
        {
            // Owner login of the named database; no row comes back when no database has that name.
            string sqlCommand = $@"SELECT suser_sname(owner_sid)
FROM sys.databases
WHERE name = @DatabaseName";
            return await _connectionContext.ExecuteScalarAsync<string>(sqlCommand, new { DatabaseName = databaseName });
        }

        public async Task SetDbUserNameAsync(string databaseNam)
        {
            // The name is bracket-quoted with ']' doubled so it stays a single identifier;
            // ownership moves to a fixed login.
            string sqlCommand = $@"ALTER AUTHORIZATION ON DATABASE::[{databaseNam?.Replace("]", "]]")}] TO sahar";
            await _connectionContext.ExecuteAsync(sqlCommand);
        }

        public async Task<IEnumerable<string>> GetAllCloudDatabaseAsync()
        {
            // Matches names that start with G and are exactly 13 characters long.
            string sqlCommand = @$"SELECT name FROM sys.databases WHERE name LIKE 'G%' AND LEN(name) = 13";
            return await _connectionContext.QueryAsync<string>(sqlCommand);
        }

        #region Extra Models

        public async Task<string> GetExtendedPropertyAsync(string key)
        {
            // The property name is 'SysLk' followed by key, with quotes doubled. No value comes
            // back when the property does not exist.
            string sqlCommand = $"SELECT value FROM master..fn_listextendedproperty('SysLk{key?.Replace("'", "''")}',null,null,null,null,null,null)";
            return await _connectionContext.ExecuteScalarAsync<string>(sqlCommand);
        }

        public async Task ClearExtendedPropertyAsync()
        {
            // Affects only the bare 'SysLk' property: if it exists, its value is set to NULL;
            // otherwise nothing runs.
            string sqlCommand = $@"IF (SELECT COUNT(*) FROM master..fn_listextendedproperty('SysLk', null ,null, null, null, null, null)) > 0
EXEC master..sp_updateextendedproperty 'SysLk', null, null, null, null, null, null, null ";
            await _connectionContext.ExecuteAsync(sqlCommand);
        }

        public async Task UpdateExtendedPropertyAsync(string key, string value)
        {
            // Key and value are placed inside string literals, so their single quotes are doubled
            // first.
            key = key?.Replace("'", "''")!;
            value = value?.Replace("'", "''")!;
            // Update-or-add: the existence check picks sp_updateextendedproperty or
            // sp_addextendedproperty, so calling this twice with the same key keeps a single
            // property.
            string sqlCommand = $@"IF (SELECT COUNT(*) FROM master..fn_listextendedproperty('SysLk{key}', null ,null, null, null, null, null)) > 0
   EXEC master..sp_updateextendedproperty 'SysLk{key}', '{value}', null, null, null, null, null, null 
ELSE 
   EXEC master..sp_addextendedproperty 'SysLk{key}', '{value}', null, null, null, null, null ";
            await _connectionContext.ExecuteAsync(sqlCommand);
        }

        #endregion Extra Models

        #region Settings

        public async Task RestoreExtAsync(string path)
        {
            // RESTORE with REPLACE needs the target database free, so the loop kills the lowest
            // session id above 50 in it and recounts until none remain. The MOVE logical names
            // must match the files inside the backup. The data and log files are placed in the
            // backup file's own directory.
            string sqlCommand = @$"USE master 
DECLARE @tmp1 integer, @tmp2 smallint, @Tmp3 nvarchar(100) 
SET @tmp1 = (SELECT count(*) FROM master..sysprocesses WHERE dbid = db_id('GheyasPlusExtDbApp') AND SpId > 50 )
WHILE @tmp1 > 0
BEGIN 
   SET @Tmp2= (SELECT MIN(spid) FROM master..sysprocesses WHERE dbid = db_id('GheyasPlusExtDbApp') AND SpId > 50 )
   SET @Tmp3 ='Kill '+ CAST(@tmp2 as nvarchar(10))
   EXEC (@Tmp3) 
   SET @tmp1 = (SELECT COUNT(*) FROM master..sysprocesses WHERE dbid = db_id('GheyasPlusExtDbApp') AND SpId > 50 )
END 
RESTORE DATABASE GheyasPlusExtDbApp FROM DISK = N'{path?.Replace("'", "''")}'
WITH FILE = 1, 
MOVE N'TalrozaExtDbApp_Data' TO N'{(Path.GetDirectoryName(path) + "\\GheyasPlusExtDbApp.mdf").Replace("'", "''")}',
MOVE N'TalrozaExtDbApp_Log' TO N'{(Path.GetDirectoryName(path) + "\\GheyasPlusExtDbApp.Ldf").Replace("'", "''")}',
NOUNLOAD, REPLACE, STATS = 10
USE GheyasPlusExtDbApp";
            await _connectionContext.ExecuteAsync(sqlCommand);
        }

        #region Database Backup
        public async Task RestoreBackupAsync(string path, string databaseName)
        {
            // Same session-killing loop as RestoreExtAsync, keyed by the database name held in
            // @DbSname. Files restore to the locations recorded in the backup, and the closing USE
            // bracket-quotes the name.
            string sqlCommand = $@"USE master 
DECLARE @tmp1 integer, @tmp2 smallint, @Tmp3 nvarchar(100) 
DECLARE @DBSName sysname
SET @DbSname = N'{databaseName?.Replace("'", "''")}'
SET @tmp1 = (SELECT count(*) FROM master..sysprocesses WHERE dbid = db_id(@DbSName) AND SpId > 50 )
WHILE @tmp1 > 0
BEGIN 
   SET @Tmp2= (SELECT MIN(spid) FROM master..sysprocesses WHERE dbid = db_id(@DbSName) AND SpId > 50 )
   SET @Tmp3 ='Kill '+ CAST(@tmp2 as nvarchar(10))
   EXEC (@Tmp3) 
   SET @tmp1 = (SELECT COUNT(*) FROM master..sysprocesses WHERE dbid = db_id(@DbSName) AND SpId > 50 )
END 
RESTORE DATABASE @DbSname FROM Disk= N'{path?.Replace("'", "''")}'
WITH REPLACE 
USE [{databaseName?.Replace("]", "]]")}]";
            await _connectionContext.ExecuteAsync(sqlCommand);
        }

        public async Task GenerateBackupAsync(string path, string databaseName, string backupName, bool isCompress)
        {
            // @Path and @BackupName are joined in SQL with no separator, so path must end with
            // one, e.g. D:\Bk\ plus x.BAK. INIT overwrites existing backup sets in that file.
            // COMPRESSION is added only when isCompress is true.
            var sqlCommand = @"SET @Path = @Path + @BackupName
BACKUP DATABASE @DatabaseName TO DISK = @Path 
WITH INIT, NOUNLOAD, NAME = N'Sahar Backup', NOSKIP, " + (isCompress ? " COMPRESSION," : "") + " STATS = 10, NOFORMAT";
            await _connectionContext.ExecuteAsync(sqlCommand, new { Path = path, BackupName = backupName, DatabaseName = databaseName }, 600);
        }

        public async Task<string> GenerateBackupNameAsync(string databaseName, string extVersion)
        {
            // Builds BK_Dat_<db>_<dbo.FarsiDate with '/' turned into
            // '-'>_SqlServer<version>_HH-MM-SS-<extVersion>.BAK. Right('00'+x,2) pads 7 to 07.
            // dbo.FarsiDate must exist in the current database.
            var sqlCommand = @$"DECLARE @DateN datetime
DECLARE @SqlVersion varchar(50)
SET @DateN = GETDATE()
SET @SqlVersion = (SELECT CAST(SERVERPROPERTY('ProductVersion') AS varchar))
SELECT 'BK_Dat_' + @DatabaseName + '_' + REPLACE(dbo.FarsiDate(@DateN),'/','-') + '_' + 'SqlServer' + @SqlVersion + '_' 
   + Right('00' + CAST(DATEPART (hour  ,@DateN) as varchar),2) + '-' 
   + Right('00' + CAST(DATEPART (minute,@DateN) as varchar),2) + '-' 
   + Right('00' + CAST(DATEPART (second,@DateN) as varchar),2) + '-{extVersion?.Replace("'", "''")}.BAK'";
            return await _connectionContext.ExecuteScalarAsync<string>(sqlCommand, new { DatabaseName = databaseName });
        }

        public async Task<bool> IsBackupTakenAsync(string databaseName)
        {
            // True when msdb records any backup of the database started within the last two days.
            string sqlCommand = @$"SELECT Count(*) 
FROM msdb.dbo.backupmediafamily  
INNER JOIN msdb.dbo.backupset ON msdb.dbo.backupmediafamily.media_set_id = msdb.dbo.backupset.media_set_id  
WHERE (CONVERT(datetime, msdb.dbo.backupset.backup_start_date, 102) >= DATEADD(day, -2, GETDATE()))    
AND msdb.dbo.backupset.database_name = @DatabaseName";
            return await _connectionContext.ExecuteScalarAsync<int>(sqlCommand, new { DatabaseName = databaseName }) > 0;
        }

        public async Task<bool> IsPathExistsAsync(string path)
        {
            // xp_fileexist output is captured in a table variable, and only fileisdirectory is
            // returned. The result is therefore true only for an existing directory, and false for
            // a file or a missing path.
            string sqlCommand = $@"DECLARE @t TABLE (fileexists bit, fileisdirectory bit, parentdirectoryexists bit)
INSERT @t 
EXEC master..xp_fileexist @Path
SELECT fileisdirectory FROM @t";
            return await _connectionContext.QueryFirstAsync<bool>(sqlCommand, new { Path = path });
        }

        public async Task<IEnumerable<PathContentDto>> GetPathContentAsync(string path)
        {
            // Depth 1 with files included lists only the immediate children of path, mapped onto
            // PathContentDto.
            string sqlCommand = $@"EXEC master..xp_dirtree @Path,1,1";
            return await _connectionContext.QueryAsync<PathContentDto>(sqlCommand, new { Path = path });
        }

        public async Task<IEnumerable<PathContentDto>> GetAvailableMediaAsync()
        {
            string sqlCommand = $@"EXEC master..xp_availablemedia 2";
            return await _connectionContext.QueryAsync<PathContentDto>(sqlCommand);
        }

        public async Task<long> GetFreeDiskSpaceAsync(string driveName)
        {
            // xp_fixeddrives reports free megabytes per drive, so the result is in MB and
            // driveName must match its drive column.
            string sqlCommand = $@"DECLARE @t TABLE (drive varchar(10), mb bigint)
INSERT @t 
EXEC master..xp_fixeddrives 
SELECT mb FROM @t where drive = @DriveName";
            return await _connectionContext.QueryFirstAsync<long>(sqlCommand, new { DriveName = driveName });
        }

        public async Task<string> GetHostNameAsync()
        {
            // Host name of the client for the current session.
            string sqlCommand = $@"SELECT hostname FROM sys.sysprocesses WHERE spid = @@SPID";
            return await _connectionContext.ExecuteScalarAsync<string>(sqlCommand);
        }

        public async Task<int> GetDatabaseCountAsync()
        {
            // Counts databases with the fixed ten-character name prefix, excluding the extension
            // database that RestoreExtAsync restores.
            string sqlCommand = $@"SELECT COUNT(*) FROM master.dbo.sysdatabases WHERE LEFT(Name,10) = 'GheyasPlus' AND Name <> 'GheyasPlusExtDbApp'";
            return await _connectionContext.ExecuteScalarAsync<int>(sqlCommand);
        }

        public async Task<string> GetDatabaseSizeAsync(string databaseName)
        {
            // sysfiles size is counted in 8 KB pages. Multiplying by 8192/1024 gives KB, and
            // dividing by 1024 gives MB, rounded up: 1280 pages gives 10 MB. The size is returned
            // as text.
            string sqlCommand = $@"SELECT Size = CEILING((SUM(size) * (8192.0 / 1024.0)) / 1024.0) FROM [{databaseName?.Replace("]", "]]")}].dbo.sysfiles";
            return await _connectionContext.ExecuteScalarAsync<string>(sqlCommand);
        }

        public async Task<string> GetLastBackupPathAsync(string databaseName)
        {
            // The highest media_set_id is taken as the latest backup of the database.
            string sqlCommand = $@"SELECT TOP 1
   bmf.physical_device_name
FROM msdb.dbo.backupmediafamily bmf
JOIN msdb.dbo.backupset bs ON bs.media_set_id = bmf.media_set_id
WHERE
    bs.database_name = @DatabaseName
ORDER BY
    bmf.media_set_id DESC;";
            return await _connectionContext.ExecuteScalarAsync<string>(sqlCommand, new { DatabaseName = databaseName });
        }
        #endregion Database Backup

        #endregion Settings


        /// <summary>
        /// UserCode falls back to -1 when it is not a number. The key name is fixed to Database,
        /// and the log runs in the current database.
        /// </summary>
        public async Task InsertLogAsync(string description, string operationName, string keyValue)
        {
            await InsertGeneralLogAsync(description, operationName, TextExtensions.ToInt(_tokenHelper.LoginInfo.UserCode, -1),
                keyValue, "Database","مدیریت دیتابیس","");
        }
    }
}
