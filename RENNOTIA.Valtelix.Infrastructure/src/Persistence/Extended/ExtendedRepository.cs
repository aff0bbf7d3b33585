/*
 * Runs raw SQL through the shared connection context against the ValtelixPlusExtDbApp database. It
 * sets up that database (trustworthy flag, owner, CLR switch), reads its configuration and
 * version, and lists or drops its stored objects. It also serves lookup lists, notice banners,
 * pending database changes, polls and version-change notes. List queries go through the inherited
 * GetAllAsync, with sort and filter fragments from GetSortCombo and GetFilterCombo; single-row and
 * scalar reads call the connection context directly. Saving a poll writes its header, then its
 * lock assignment, then each question, each as an insert-or-update.
 */
using Dapper;
using RENNOTIA.Valtelix.Application.Contracts.Common;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Extended;
using RENNOTIA.Valtelix.Application.DTOs.Common;
using RENNOTIA.Valtelix.Application.DTOs.Common.Database;
using RENNOTIA.Valtelix.Application.DTOs.Common.Lock;
using RENNOTIA.Valtelix.Application.DTOs.Common.Poll;
using RENNOTIA.Valtelix.Application.DTOs.Extended;
using RENNOTIA.Valtelix.Domain.Entities.Extended.LockAggregate;
using RENNOTIA.Valtelix.Domain.Entities.Extended.PollAggregate;
using RENNOTIA.Valtelix.Application.Enums;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using System.Data.Common;
using Utils;
using PollQuestion = RENNOTIA.Valtelix.Domain.Entities.Extended.PollAggregate.PollQuestion;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.Extended
{
    internal sealed class ExtendedRepository(IConnectionContext connectionContext,
        ITranslate translate
        )
        : GenericRepository(connectionContext), IExtendedRepository
    {
        /// <summary>
        /// Supplies the localized captions that GetAllDatabseChangeAsync embeds as literal N'' text
        /// in its query; no other method reads it.
        /// </summary>
        private ITranslate _translate = translate;

        #region Init Database

        public async Task SetTrustWorthOnAsync()
        {
            // GetDbConfigurationAsync reads this flag back from master.sys.databases as
            // IsTrustWorthyOn.
            const string sql = "ALTER DATABASE ValtelixPlusExtDbApp SET TRUSTWORTHY ON";

            await _connectionContext.ExecuteAsync(sql);
        }

        public async Task AlterAuthorizationAsync()
        {
            // Takes no parameters, so running it again repeats the same owner assignment to
            // ext_owner.
            const string sql = "ALTER AUTHORIZATION ON DATABASE::ValtelixPlusExtDbApp TO ext_owner";

            await _connectionContext.ExecuteAsync(sql);
        }

        public async Task EnableCLRAsync()
        {
            // 'show advanced options' is switched on first because 'clr enabled' is an advanced
            // option in SQL Server and sp_configure refuses it while advanced options are hidden;
            // RECONFIGURE WITH OVERRIDE applies each value at once.
            string sql = "ValtelixPlusExtDbApp.sys.sp_configure 'show advanced options', 1; RECONFIGURE with override;";
            await _connectionContext.ExecuteAsync(sql);

            sql = "ValtelixPlusExtDbApp.sys.sp_configure 'clr enabled', 1; RECONFIGURE with override;";
            await _connectionContext.ExecuteAsync(sql);
        }

        public async Task<string> GetCpuIdAsync(string key)
        {
            // Returns the scalar from the Sys_Detect_Process function for the key; a SQL NULL
            // still arrives as null despite the non-nullable return type.
            const string sql = @"SELECT ValtelixPlusExtDbApp.dbo.Sys_Detect_Process(@Key)";

            return await _connectionContext.ExecuteScalarAsync<string>(sql, new { Key = key })!;
        }

        public async Task<DbConfigurationDto> GetDbConfigurationAsync()
        {
            // Yields one row per module bound to CLR.StoredProcedures.Sys_Detect_System_State, so
            // a null DTO means no such module is registered; IsClrEnabled is a count of matching
            // configuration rows, so 1 or 0.
            const string sql = @"SELECT 
   Id = [object_id],
   IsClrEnabled = (
       SELECT Count(*)
      	FROM ValtelixPlusExtDbApp.sys.configurations
      	WHERE name = 'clr enabled'
           AND value = 1
   ),
   IsTrustWorthyOn = (
       SELECT Is_Trustworthy_On
      	FROM master.sys.databases
      	WHERE name = 'ValtelixPlusExtDbApp'
   )
FROM ValtelixPlusExtDbApp.sys.assembly_modules
WHERE assembly_class = 'CLR.StoredProcedures'
AND assembly_method = 'Sys_Detect_System_State'";

            return await _connectionContext.QueryFirstOrDefaultAsync<DbConfigurationDto>(sql)!;
        }

        public async Task<ExtVersionDto> GetExtVersionAsync()
        {
            // With no ORDER BY, the row returned when the view holds several is unspecified;
            // NOLOCK reads without waiting on writers' locks.
            const string sql = $"SELECT AppBuild,Date = DateA FROM ValtelixPlusExtDbApp..V_ExtDbAppVer WITH(NOLOCK)";

            return await _connectionContext.QueryFirstOrDefaultAsync<ExtVersionDto>(sql)!;
        }

        public async Task<IEnumerable<ObjectDto>> GetExtObjectsAsync()
        {
            const string sql = $@"SELECT
   Name = ObjName,
   Type = ObjType,
   Data = ObjData
FROM ValtelixPlusExtDbApp..Gn_Objs";

            return await _connectionContext.QueryAsync<ObjectDto>(sql);
        }

        public async Task DropObjectAsync(string objectType, string objectName)
        {
            // OBJECT_ID guards the drop, so a missing object is a no-op rather than an error;
            // objectType becomes the keyword after DROP, for example PROCEDURE or VIEW.
            string sql = $@"IF object_id(N'{objectName}') IS NOT NULL DROP {objectType} {objectName}";

            await _connectionContext.ExecuteAsync(sql);
        }
        #endregion

        public async Task<ResultSet<CityDto>> GetCityItemsAsync(int? provinceCode = null, string? search = null, string? selectedCode = null, int pageNo = 1)
        {
            // The inherited GetSortCombo and GetFilterCombo build fragments over the Code and Name
            // aliases, which is why the SELECT renames its columns to those names.
            string sort = GetSortCombo(selectedCode, "Name", "Code");
            string filter = GetFilterCombo(search, "Code", "Name");

            // WHERE 1=1 lets the optional province condition be appended as an AND; a null or
            // non-positive provinceCode makes the comparison false, so every city is returned,
            // while provinceCode 5 adds AND OstanCode = 5.
            string sql = $@"SELECT Name = Shahr,
   Code = ShahrCode,
   ProvinceCode = OstanCode 
FROM ValtelixPlusExtDbApp..Gn_Shahr 
WHERE 1=1
{(provinceCode > 0 ? $"AND OstanCode = {provinceCode}" : "")}";
            return await GetAllAsync<CityDto>(sql, filter, pageNo, sort);
        }

        public async Task<ResultSet<ProvinceDto>> GetProvinceItemsAsync(string? search = null, string? selectedCode = null)
        {
            string sort = GetSortCombo(selectedCode, "Name", "Code");
            string filter = GetFilterCombo(search, "Code", "Name");

            // Provinces are derived from the city table by grouping, giving one row per distinct
            // name and code pair, so a code stored under two spellings appears twice.
            const string sql = @"SELECT Name = ostan, Code = OstanCode FROM ValtelixPlusExtDbApp..Gn_Shahr GROUP BY ostan, OstanCode";

            return await GetAllAsync<ProvinceDto>(sql, filter, 1, sort);
        }


        public async Task<ResultSet<CodeNameModel>> GetCountryItemsAsync(string? search = null, string? selectedCode = null)
        {
            string sort = GetSortCombo(selectedCode, "Name", "Code");
            string filter = GetFilterCombo(search, "Code", "Name");
            string sql = @"SELECT Code,Name FROM ValtelixPlusExtDbApp..TaxCountry ";

            return await GetAllAsync<CodeNameModel>(sql, filter, 1, sort);
        }

        public async Task<ResultSet<CodeNameModel>> GetGuildItemsAsync()
        {
            const string sql = @"SELECT Code,Name FROM ValtelixPlusExtDbApp..Gn_Asnaf ";

            return await GetAllAsync<CodeNameModel>(sql);
        }

        /// <summary>
        /// Gets banners available for user.
        /// </summary>
        public async Task<ResultSet<BannerDto>> GetAllBannerAsync(string lockSerial, string username, string? filter, string? sort, int pageNo = 0)
        {
            // Keeps only unseen notices (a NULL IsSeen counts as unseen) that are either
            // untargeted or aimed at this lock serial, and likewise for the web user name; a row
            // with both columns NULL reaches every user.
            const string sql = @"SELECT 
   Code,
   PicThumb = ImagePic,
   Subject,
   Body,
   WebLink,
   RegDateLocal = RegDateTime 
FROM [ValtelixPlusExtDbApp]..Snc_NoticeCenter 
WHERE ISNULL(IsSeen, 0) <> 1 
   AND (LockSerial IS NULL OR LockSerial = @LockSerial)
   AND (NameWebUser IS NULL OR NameWebUser = @UserName)";

            return await GetAllAsync<BannerDto>(sql, filter, pageNo, sort, param: new
            {
                LockSerial = lockSerial,
                UserName = username
            });
        }

        /// <summary>
        /// Gets the pending database changes.
        /// </summary>
        /// <param name="databaseName">The name of database (null means the current database).</param>
        /// <param name="hasSrcs">if set to <c>true</c> [has SRCS].</param>
        /// <param name="showEbtal">if set to <c>true</c> [show ebtal].</param>
        public async Task<ResultSet<DatabaseChangeDto>> GetAllDatabseChangeAsync(string databaseName,
            bool hasSrcs = false, bool showEbtal = false)
        {
            // Lists active change scripts that the target database has not finished. Dn marks
            // codes with a DoneState 1 row there, and those are always excluded. Da marks codes
            // with DoneState 3 rows and joins their distinct errors via FOR XML PATH, e.g. errors
            // x and y give "x,y,". State is therefore 1 for untried or 3 for failed; the 2 branch
            // needs a Dn match, which the WHERE removes. An empty databaseName drops the prefix,
            // so the connection's current database is the target.
            var sql = $@"SELECT
   Dc.Code,
   Dc.Cmd,
   Dc.Param1,
   Dc.Param2,
   Dc.Param3,
   Dc.Param4,
   Dc.Param5,
   Dc.Param6,
   State = 
       CASE
           WHEN Da.StateA IS NULL and Dn.StateA IS NULL THEN 1
           WHEN Da.StateA IS NULL THEN 2
           ELSE Da.StateA
       END,
   Caption = 
       CASE
           WHEN Cmd = 'CADC' THEN N'{_translate.AddColumnToTable}'
           WHEN Cmd = 'CAAR' THEN N'{_translate.AddRelationBetweenTable}'
           WHEN Cmd = 'Esql' THEN N'{_translate.ExecuteDatabaseCommands}'
           WHEN Cmd = 'RObj' THEN N'{_translate.GeneralSoftwareChanges}'
           WHEN Cmd = 'CAAT' THEN N'{_translate.AddTable}'
           ELSE N'{_translate.DatabaseChanges}'
       END,
   Da.ErrorMessage
FROM ValtelixPlusExtDbApp..Gn_DbChanges Dc
LEFT JOIN (
   SELECT 
       CodeChange,
       StateA = 1
   FROM {(databaseName.IsNotEmpty() ? $"{databaseName}.." : "")}Gn_DbChanges
   WHERE DoneState = 1
) Dn ON Dn.CodeChange = Dc.Code
LEFT JOIN (
   SELECT distinct 
       CodeChange,
       StateA = 3,
       ErrorMessage = (SELECT DISTINCT ErrorMessage + ',' FROM {(databaseName.IsNotEmpty() ? $"{databaseName}.." : "")}Gn_DbChanges WHERE CodeChange = aa.CodeChange FOR XML PATH(''))
   FROM {(databaseName.IsNotEmpty() ? $"{databaseName}.." : "")}Gn_DbChanges aa
   WHERE DoneState =3
) Da ON Da.CodeChange=Dc.Code
WHERE Dc.IsActive = 1
AND Dn.CodeChange IS NULL
{(!showEbtal ? "AND Da.CodeChange IS NULL " : "")}
{(!hasSrcs ? "AND Dc.Code NOT IN (SELECT Code FROM ValtelixPlusExtDbApp..Gn_DbChanges WHERE CharIndex('#SRCSDB#..',param1) > 0)" : "")}";

            return await GetAllAsync<DatabaseChangeDto>(sql);
        }

        public async Task UpdatePollAsync(PollHeader entity)
        {
            // Order is header, then the lock row, then questions one by one; an exception from any
            // step stops the steps after it.
            await UpdatePollHeaderAsync(entity);
            await UpdatePollLockAsync(entity.PollLock);

            foreach (PollQuestion item in entity.Questions)
            {
                await UpdatePollQuestionAsync(item);
            }
        }

        public async Task<IEnumerable<QuestionDto>> GetAllPollQuestionAsync(byte headerCode)
        {
            // headerCode is a byte, so the interpolated value is a plain number from 0 to 255;
            // rows come back ordered by Radif, exposed as Index.
            string sql = $@"SELECT  
   Code,
   Name,
   [Index] = Radif,
   HeaderCode = CodeType,
   Description = Descr,
   Options1,
   Options2,
   Options3,
   Options4,
   Options5,
   Options6
FROM ValtelixPlusExtDbApp..Nz_PollQuestions
WHERE CodeType = {headerCode}
Order By Radif ";

            return await _connectionContext.QueryAsync<QuestionDto>(sql);
        }

        public async Task<CodeNameModel> GetActivePollAsync(string lockId, int userCode, string currentDateFa)
        {
            // Picks a poll assigned to the lock whose date window covers the given date and which
            // the user has not answered. The LEFT JOIN with A.CodeType IS NULL keeps polls with no
            // answer row for the user's name, compared case-insensitively under Arabic_CI_AS.
            // NZ_Answer, LUsers and Fn_Gn_GetDate10 are unqualified, so they resolve in the
            // connection's current database. Dates compare as text, so both sides need the same
            // fixed-width format. TOP 1 has no ORDER BY, so the choice among several open polls is
            // unspecified; none gives null.
            string sql = $@"SELECT TOP 1 
   Code = P.CodeType, 
   Name = TY.Name 
FROM ValtelixPlusExtDbApp..Nz_PollOrder P 
LEFT JOIN NZ_Answer A ON A.CodeType = P.CodeType AND A.NameUser COLLATE Arabic_CI_AS = (SELECT UserName FROM LUsers WHERE UserCode = {userCode}) COLLATE Arabic_CI_AS 
INNER JOIN ValtelixPlusExtDbApp..Nz_PollTypes TY ON TY.Code = P.CodeType 
WHERE A.CodeType IS NULL 
   AND Sh1id = @LockId
   AND P.IsActive = 1 
   AND dbo.Fn_Gn_GetDate10(AzDate) <= @CurrentDate  
   AND dbo.Fn_Gn_GetDate10(TaDate) >= @CurrentDate";

            return await _connectionContext.QueryFirstOrDefaultAsync<CodeNameModel>(sql, new
            {
                LockId = lockId,
                CurrentDate = currentDateFa.Right(10)
            });
        }


        #region Private Methods

        private async Task UpdatePollQuestionAsync(PollQuestion entity)
        {
            // Insert-or-update keyed on Code; the update branch leaves CodeType alone, so an
            // existing question stays under its original poll. DynamicParameters(entity) takes
            // values from the entity's properties, whose names must match the placeholders such as
            // Index, HeaderCode and Description.
            const string sql = @"IF (SELECT COUNT(*) FROM ValtelixPlusExtDbApp..Nz_PollQuestions WHERE Code = @Code) = 0
    INSERT INTO ValtelixPlusExtDbApp..Nz_PollQuestions(
       Code,
       Name,
       Radif,
       CodeType,
       Descr,
       Options1,
       Options2,
       Options3,
       Options4,
       Options5,
       Options6)
    VALUES(
       @Code,
       @Name,
       @Index,
       @HeaderCode,
       @Description,
       @Options1,
       @Options2,
       @Options3,
       @Options4,
       @Options5,
       @Options6)
ELSE
   UPDATE ValtelixPlusExtDbApp..Nz_PollQuestions 
   SET Name = @Name,
       Radif = @Index,
       Descr = @Description, 
       Options1 = @Options1, 
       Options2 = @Options2,  
       Options3 = @Options3,  
       Options4 = @Options4,
       Options5 = @Options5,  
       Options6 = @Options6
   WHERE Code = @Code";

            await _connectionContext.ExecuteAsync(sql, new DynamicParameters(entity));
        }

        private async Task UpdatePollHeaderAsync(PollHeader entity)
        {
            // The update branch does not write IsActive, so a header keeps the active flag it was
            // first inserted with.
            string sql = @"IF (SELECT COUNT(*) FROM ValtelixPlusExtDbApp..Nz_PollTypes WHERE Code = @Code) = 0
   INSERT INTO ValtelixPlusExtDbApp..Nz_PollTypes(
       Code,
       Name,
       Az_Date,
       Ta_Date,
       IsActive,
       Description)
   VALUES(
       @Code,
       @Name,
       @FromDateFa,
       @ToDateFa,
       @IsActive,
       @Description)
ELSE
   UPDATE ValtelixPlusExtDbApp..Nz_PollTypes 
   SET Name = @Name,
       Az_Date = @FromDateFa,
       Ta_Date = @ToDateFa,
       Description = @Description 
   WHERE Code = @Code";

            await _connectionContext.ExecuteAsync(sql, new {
                entity.Code,
                entity.Name,
                entity.FromDateFa,
                entity.ToDateFa,
                entity.IsActive,
                entity.Description
            });
        }

        private async Task UpdatePollLockAsync(PollLock entity)
        {
            // Keyed on lock id plus header code rather than Code: an existing pairing keeps its
            // original Code and only its dates and active flag change.
            string sql = @"IF (SELECT COUNT(*) FROM ValtelixPlusExtDbApp..Nz_PollOrder WHERE Sh1Id = @LockId AND CodeType = @HeaderCode) = 0
   INSERT INTO ValtelixPlusExtDbApp..Nz_PollOrder(
       Code,
       Sh1Id,
       CodeType,
       AzDate,
       TaDate,
       IsActive)
   VALUES(
       @Code,
       @LockId,
       @HeaderCode,
       @FromDateFa,
       @ToDateFa,
       @IsActive)
ELSE
   UPDATE ValtelixPlusExtDbApp..Nz_PollOrder 
   SET AzDate = @FromDateFa,
       TaDate = @ToDateFa,
       IsActive = @IsActive
   WHERE Sh1Id = @LockId AND CodeType = @HeaderCode";

            await _connectionContext.ExecuteAsync(sql, new DynamicParameters(entity));
        }

        #endregion

        public async Task<ResultSet<VersionChangeDto>> GetAllVersionChangeAsync(ValtelixModule subSystem)
        {
            // subSystem.ToInt() is interpolated as a number. Rows without SubSystemCode count as
            // sub-system 1 and rows without Type are labelled as type 1, while a Type outside 1 to
            // 6 gives a NULL TypeName. Only PlatFormType 1 rows appear, and the inner join drops
            // changes whose VerA has no Gn_Version row.
            string sql = $@"SELECT
   T1.Code,
   T1.Title,
   T1.Type,
   TypeName = 
       CASE 
           WHEN ISNULL(T1.Type,1) = 1 THEN N'اضافه شده'
           WHEN ISNULL(T1.Type,1) = 2 THEN N'رفع شده'
           WHEN ISNULL(T1.Type,1) = 3 THEN N'بهبود یافته'
           WHEN ISNULL(T1.Type,1) = 4 THEN N'تغییر یافته'
           WHEN ISNULL(T1.Type,1) = 5 THEN N'امنیتی'
           WHEN ISNULL(T1.Type,1) = 6 THEN N'حذف شده'
       END,  
   VersionName = T1.VerA,
   VersionPersianDate = dbo.Fn_Gn_GetDate10(T2.CreateDate)
FROM ValtelixPlusExtDbApp..Gn_VersionChanges T1
INNER JOIN ValtelixPlusExtDbApp..Gn_Version T2 ON T2.AppBuild = T1.VerA
WHERE ISNULL(T1.PlatFormType,0) = 1 AND ISNULL(T1.SubSystemCode,1) = {subSystem.ToInt()}";

            // Highest Code first.
            return await GetAllAsync<VersionChangeDto>(sql, sort: "Code desc");
        }

        /// <summary>
        /// The changes listed under one version name, with the same columns and order as the list
        /// by sub-system.
        /// </summary>
        public async Task<ResultSet<VersionChangeDto>> GetAllVersionChangeAsync(string name)
        {
            // Unlike the sub-system overload, SubSystemCode is not checked, so a version name used
            // by several sub-systems returns the changes of all of them.
            const string sql = @"SELECT
   T1.Code,
   T1.Title,
   T1.Type,
   TypeName = 
       CASE 
           WHEN ISNULL(T1.Type,1) = 1 THEN N'اضافه شده'
           WHEN ISNULL(T1.Type,1) = 2 THEN N'رفع شده'
           WHEN ISNULL(T1.Type,1) = 3 THEN N'بهبود یافته'
           WHEN ISNULL(T1.Type,1) = 4 THEN N'تغییر یافته'
           WHEN ISNULL(T1.Type,1) = 5 THEN N'امنیتی'
           WHEN ISNULL(T1.Type,1) = 6 THEN N'حذف شده'
       END,  
   VersionName = T1.VerA,
   VersionPersianDate = dbo.Fn_Gn_GetDate10(T2.CreateDate)
FROM ValtelixPlusExtDbApp..Gn_VersionChanges T1
INNER JOIN ValtelixPlusExtDbApp..Gn_Version T2 ON T2.AppBuild = T1.VerA
WHERE ISNULL(T1.PlatFormType,0) = 1 AND T1.VerA = @Name";

            return await GetAllAsync<VersionChangeDto>(sql, sort: "Code desc", param: new { Name = name });
        }

        /// <summary>
        /// The name of the newest version that has changes for the module's sub-system; null when
        /// there is none.
        /// </summary>
        public async Task<string> GetLastVersionNameAsync(ValtelixModule module)
        {
            // Each version joins once per change row, but TOP 1 still returns a single name; the
            // version's CreateDate orders first and Code breaks ties within the same date.
            const string sql = @"SELECT TOP 1 T1.VerA
FROM ValtelixPlusExtDbApp..Gn_VersionChanges T1
INNER JOIN ValtelixPlusExtDbApp..Gn_Version T2 ON T2.AppBuild = T1.VerA
WHERE ISNULL(T1.PlatFormType,0) = 1 AND ISNULL(T1.SubSystemCode,1) = @SubSystem
ORDER BY T2.CreateDate DESC, T1.Code DESC";

            return await _connectionContext.QueryFirstOrDefaultAsync<string>(sql, new { SubSystem = module.ToInt() });
        }
    }
}
