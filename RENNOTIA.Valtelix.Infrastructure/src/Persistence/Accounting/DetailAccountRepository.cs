/*
 * Stores and reads detail accounts in the TblTafzili table through Dapper, and builds listing,
 * picker, turnover and credit-limit queries over that table and its linked tables. Most queries
 * are SQL text assembled from optional filters: each starts from WHERE (1=1) so every added
 * condition can begin with AND. Results go straight to Dapper or to the inherited GetAllAsync and
 * GetActionFooterAsync along with the filter, page and sort values. The branch code of the
 * logged-in user is read once when the repository is built. When it is present, it limits the
 * listings, lookups and turnover figures to that branch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Dapper;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Accounting;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.Account;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.DetailAccount;
using RENNOTIA.Valtelix.Application.Enums.Accounting;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Accounting;
using RENNOTIA.Valtelix.Domain.Enums;
using RENNOTIA.Valtelix.Domain.Enums.Accounting;
using Utils;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.Accounting
{
    /// <summary>
    /// Primary-constructor repository. The connection context goes to the base GenericRepository,
    /// and the token helper and translator are kept for the login data and the log label.
    /// </summary>
    internal sealed class DetailAccountRepository(
        IConnectionContext connectionContext,
        ITokenHelper tokenHelper,
        ITranslate translate) : GenericRepository(connectionContext), IDetailAccountRepository
    {   
        private ITokenHelper _tokenHelper = tokenHelper;
        private ITranslate _translate = translate;

        /// <summary>
        /// Captured once, when the repository is built. A null value, when there is no login info
        /// or no branch, leaves out every branch condition, so the queries then cover all branches.
        /// </summary>
        private readonly long? _branchCode = tokenHelper.LoginInfo?.BranchCode;

        /// <summary>
        /// Writes a new row with State and HasSerialCheque fixed at 0. The group, branch, limits
        /// and currency come from the entity's matching properties.
        /// </summary>
        public async Task InsertAsync(DetailAccount entity)
        {
            var sql = @"INSERT INTO TblTafzili (
   Code,
   ID,
   Name,
   State,
   CodeMoain,
   HasSerialCheque,
   CodeShobeh,
   EtebarBD,
   EtebarBs,
   CodeArz,
   LatinName)
VALUES (
   @Code,
   @Id,
   @Name,
   0,
   @GroupCode,
   0,
   @BranchCode,
   @MaxDebit,
   @MaxCredit,
   @CurrencyTypeCode,
   @LatinName)        ";
            // Id and Code are added as output parameters, so Dapper copies their values back onto
            // the entity once the command has run.
            await _connectionContext.ExecuteAsync(sql.ToString(), new DynamicParameters(entity)
                .Output(entity, x => x.Id)
                .Output(entity, x => x.Code));
        }

        /// <summary>
        /// Finds the row by Code and changes only the ID, names, credit limits and currency. State,
        /// group and branch stay as they were inserted.
        /// </summary>
        public async Task UpdateAsync(DetailAccount entity)
        {
            const string sql = @"UPDATE TblTafzili 
SET ID = @Id,
   Name = @Name,
   LatinName = @LatinName,
   EtebarBD = @MaxDebit,
   EtebarBs = @MaxCredit,
   CodeArz = @CurrencyTypeCode
WHERE Code = @Code";
            await _connectionContext.ExecuteAsync(sql, new DynamicParameters(entity));
        }

        public async Task DeleteAsync(long code)
        {
            var sql = $@"DELETE TblTafzili 
WHERE Code = {code}";
            await _connectionContext.ExecuteAsync(sql);
        }

        /// <summary>
        /// Both single lookups reuse GetSql with one key set. They return the first matching row,
        /// or null when the key is absent or lies outside the user's branch.
        /// </summary>
        public async Task<DetailAccountDto?> GetByIdAsync(long id)
        {
            var sql = GetSql(id: id);
            return await _connectionContext.QueryFirstOrDefaultAsync<DetailAccountDto?>(sql);
        }

        public async Task<DetailAccountDto?> GetByCodeAsync(long code)
        {
            var sql = GetSql(code: code);
            return await _connectionContext.QueryFirstOrDefaultAsync<DetailAccountDto?>(sql);
        }

        /// <summary>
        /// With no group code, this lists every account, limited only by the branch filter.
        /// </summary>
        public async Task<ResultSet<DetailAccountDto>> GetAllAsync(long? groupCode = null)
        {
            var sql = GetSql(groupCode: groupCode);
            return await GetAllAsync<DetailAccountDto>(sql);
        }

        public async Task<ResultSet<DetailAccountItemDto>> GetItemsAsync(long? groupCode, bool? isFree, bool? isFreeCorrespondent, string? search = null,
            string? selectedCode = null, string? selectedId = null, string? sort = null, int pageNo = 0)
        {
            // A selected Id switches both the sort key and the filtered column to Id. Otherwise
            // Code is used.
            var selectedSortColumn = selectedId.IsNotEmpty() ? "Id" : "Code";
            sort = GetSortCombo(selectedCode, sort ?? "Code", selectedSortColumn);
            var filter = GetFilterCombo(search, selectedSortColumn, "Name");
            var sql = @"SELECT Tf.Code,
   Tf.Name,
   Tf.LatinName,
   Tf.Id,
   CurrencyTypeCode = Tf.CodeArz,
   CurrencyTypeName = Az.Name,
   GroupCode = Tf.Codemoain,
   GroupName = Mo.Name
FROM Tbltafzili Tf 
INNER JOIN HS_Arzha Az ON Az.Code = Tf.CodeArz 
INNER JOIN tblMoain Mo ON Mo.Code = Tf.CodeMoain 
WHERE (1=1)
   " + (groupCode > 0 ? "AND Tf.CodeMoain = " + groupCode : "") + @"
   " + (_branchCode.HasValue ? "AND Tf.CodeShobeh = " + _branchCode : "");

            // ISNULL(..., -1) keeps NULLs out of the subqueries. A single NULL would make NOT IN
            // unknown for every row and return nothing. isFree true keeps accounts unused by
            // parties, cash boxes and banks, and false keeps accounts used by any of the three.
            if (isFree.HasValue)
                sql += $@"AND (Tf.Code {(isFree.Value ? "NOT" : "")} IN (SELECT ISNULL(Hesab_No, -1) FROM TarafH ) 
{(isFree.Value ? "AND" : "OR")} Tf.Code {(isFree.Value ? "NOT" : "")} IN (SELECT ISNULL(HesabNo, -1) FROM khz_sandogh ) 
{(isFree.Value ? "AND" : "OR")} Tf.Code {(isFree.Value ? "NOT" : "")} IN (SELECT ISNULL(HesabNaghdi, -1) FROM Bank ))";

            // Tests only party usage, independent of isFree. When both filters are set, both
            // conditions apply.
            if (isFreeCorrespondent.HasValue)
                sql += $"AND Tf.Code {(isFreeCorrespondent.Value ? "NOT" : "")} IN (SELECT ISNULL(Hesab_No, -1) FROM TarafH )";

            // Adds the selected row back through UNION, so it appears even when the group, branch
            // or usage filters would drop it. UNION also removes it if it was already in the main
            // result.
            if (selectedCode.IsNotEmpty() || selectedId.IsNotEmpty())
                sql += @"UNION
SELECT Tf.Code,
   Tf.Name,
   Tf.LatinName,
   Tf.Id,
   CurrencyTypeCode = Tf.CodeArz,
   CurrencyTypeName = Az.Name,
   GroupCode = Tf.Codemoain,
   GroupName = Mo.Name
FROM Tbltafzili Tf 
INNER JOIN HS_Arzha Az ON Az.Code = Tf.CodeArz 
INNER JOIN tblMoain Mo ON Mo.Code = Tf.CodeMoain 
WHERE " + (selectedId.IsNotEmpty() ? "Tf.Id=@SelectedKey" : "Tf.Code = @SelectedKey");

            // The selected key is the text before the first "|". For example, "1203|Bank" binds
            // @SelectedKey = "1203". An Id is preferred over a code when both are given.
            return await GetAllAsync<DetailAccountItemDto>(sql, filter, pageNo, sort,
                param: new { SelectedKey = (selectedId.IsNotEmpty() ? selectedId : selectedCode)?.Split("|")[0] });
        }

        /// <summary>
        /// Lists accounts whose group is linked under a subsidiary account in TblMoainShenavar,
        /// where that group's Ko_State equals the numeric value of the level.
        /// </summary>
        public async Task<ResultSet<DetailAccountItemDto>> GetItemsByLevelAsync(DetailAccountLevel level, long? subsidiaryAccountCode, long? groupCode,
            string? search = null, string? selectedCode = null, string? sort = null,
            int pageNo = 0)
        {
            sort = GetSortCombo(selectedCode, sort ?? "Code", "Code");
            var filter = GetFilterCombo(search, "Id", "Name");
            // DISTINCT is needed because one account can be reached through several link rows. The
            // three NOT IN subqueries drop accounts tied to an inactive cash box, an inactive
            // top-level bank or an inactive party. Their IS NOT NULL guards stop a NULL from
            // emptying the result.
            var sql = $@"SELECT DISTINCT
   Tf.Code,
   Tf.Name,
   Tf.LatinName,
   Tf.Id,
   CurrencyTypeCode = Tf.CodeArz,
   CurrencyTypeName = Ar.Name,
   GroupCode = Gr.Code,
   GroupName = Gr.Name
FROM TblMoainShenavar Li
INNER JOIN VTblMoain Mo ON Mo.Code = Li.CodeMoain 
INNER JOIN VTblMoain Gr ON Gr.Code = Li.CodeShenavar AND Gr.Ko_State = {(int)level}
INNER JOIN Tbltafzili Tf ON Tf.CodeMoain = Gr.Code 
INNER JOIN HS_Arzha Ar ON Ar.Code = Tf.CodeArz

WHERE (1=1) 
   AND Tf.Code NOT IN ( SELECT HesabNo FROM Khz_Sandogh WHERE IsActive = 0 AND HesabNo IS NOT NULL)
   AND Tf.Code NOT IN ( SELECT HesabNaghdi FROM Bank WHERE IsActive = 0 AND HesabNaghdi IS NOT NULL AND ParentCode IS NULL)
   AND Tf.Code NOT IN ( SELECT Hesab_No FROM TarafH WHERE IsActive = 0 AND Hesab_No IS NOT NULL)
   " + (subsidiaryAccountCode.HasValue ? $" AND Mo.Code = {subsidiaryAccountCode}" : "") + @"
   " + (groupCode.HasValue ? $" AND Gr.Code = {groupCode}" : "") + @"
   " + (_branchCode.HasValue ? "AND Tf.CodeShobeh = " + _branchCode : "");

            return await GetAllAsync<DetailAccountItemDto>(sql, filter, pageNo, sort);
        }
        
        /// <summary>
        /// Gathers the accounts behind active banks, active cash boxes and active parties. Each
        /// source can be narrowed to one subsidiary account.
        /// </summary>
        public async Task<ResultSet<DetailAccountItemDto>> GetItemsLevel1Async(long? subsidiaryAccountCode,
            string? search = null, string? selectedCode = null, string? sort = null,
            int pageNo = 0)
        {
            sort = GetSortCombo(selectedCode, sort ?? "Code", "Code");
            var filter = GetFilterCombo(search, "Id", "Name");
            // UNION ALL keeps the duplicates that arise when one account serves several sources,
            // and the outer DISTINCT removes them. The party branch also needs an active
            // subsidiary and a DeActiveSalMali later than the current fiscal year.
            var sql = $@"SELECT DISTINCT * FROM (
SELECT 
   Tf.Code,
   Tf.Name,
   Tf.Id,
   CurrencyTypeCode = Tf.CodeArz
FROM Bank Ba
INNER JOIN Tblmoain Mo on mo.Code=ba.Moain_nagdi  
INNER JOIN Tbltafzili Tf on tf.Code=ba.HesabNaghdi  
WHERE 1=1
   AND Ba.IsActive=1
   {(subsidiaryAccountCode.HasValue ? $" AND Mo.Code = {subsidiaryAccountCode}" : "")}
Union All 
SELECT 
   Tf.Code,
   Tf.Name,
   Tf.Id,
   CurrencyTypeCode = Tf.CodeArz
FROM Khz_Sandogh Sn
INNER JOIN Tblmoain Mo on mo.Code=sn.Moain_Nagd   
INNER JOIN Tbltafzili Tf on tf.Code=sn.HesabNo  
WHERE 1=1
   AND Sn.IsActive=1
   {(subsidiaryAccountCode.HasValue ? $" AND Mo.Code = {subsidiaryAccountCode}" : "")}
Union All 
SELECT 
   Tf.Code,
   Tf.Name,
   Tf.Id,
   CurrencyTypeCode = Tf.CodeArz
FROM TblMoainShenavar ms  
INNER JOIN Tbltafzili tf on tf.codemoain = ms.CodeShenavar  
INNER JOIN TarafH th on th.Hesab_No=tf.Code  
INNER JOIN Tblmoain mo on mo.code=ms.CodeMoain  
WHERE 1=1
   AND Th.IsActive=1 
   AND Mo.IsActive=1 
   AND isnull(DeActiveSalMali,99999)>{_tokenHelper.LoginInfo.CurrentYear}
   {(subsidiaryAccountCode.HasValue ? $" AND Mo.Code = {subsidiaryAccountCode}" : "")}
)T";

            return await GetAllAsync<DetailAccountItemDto>(sql, filter, pageNo, sort);
        }

        /// <summary>
        /// Counts only State = 0 rows, which is the state InsertAsync writes.
        /// </summary>
        public async Task<long> GetCountAsync()
        {
            var sql = @"SELECT COUNT(*) 
FROM TblTafzili
WHERE State=0";
            return await _connectionContext.ExecuteScalarAsync<long>(sql);
        }

        /// <summary>
        /// Proposes the next code for a group: the group's highest code plus one. An empty group
        /// falls back to the group code followed by a run of zeros whose length is totalLength -
        /// groupLength - 3.
        /// </summary>
        public async Task<long> GetMaxCodeAsync(long groupCode)
        {
            var groupLength = _tokenHelper.LoginInfo.DetailAccountGroupLength;
            var totalLength = _tokenHelper.LoginInfo.DetailAccountLength;
            const string code = "00000000000000000000000000000000000000000000000000";
            // Example: group 12 with a three-zero tail. An empty group gives 12000 + 1 = 12001,
            // and a group whose highest code is 12007 gives 12008.
            var sql = $@"SELECT ISNULL(MAX(Code),{groupCode}{code.Right(totalLength - groupLength - 3)}) + 1
FROM Tbltafzili
WHERE CodeMoain = {groupCode}";
            return await _connectionContext.ExecuteScalarAsync<long>(sql);
        }

        /// <summary>
        /// Proposes the next Id for a group. It starts from the group's highest Id plus one, or
        /// from 1 followed by four zeros plus one (10001) when the group is empty.
        /// </summary>
        public async Task<long> GetMaxIdAsync(long groupCode)
        {
            const string code = "00000000000000000000000000000000000000000000000000";
            // The WHILE loop checks the whole table, not just the group. For example, if the
            // group's highest Id is 10005 but 10006 already belongs to another group, the result
            // is 10007.
            var sql = $@"DECLARE @Code bigint
SET @Code = (SELECT ISNULL(MAX(Id),1{code.Right(4)}) + 1 
FROM Tbltafzili
WHERE CodeMoain= {groupCode})
WHILE NOT (SELECT COUNT(*) FROM Tbltafzili WHERE Id = @Code) = 0
   SET @Code = @Code + 1
SELECT @Code";
            return await _connectionContext.ExecuteScalarAsync<long>(sql);
        }

        /// <summary>
        /// Dapper turns a missing row into default(long), so an unknown Id yields 0 rather than an
        /// error.
        /// </summary>
        public async Task<long> GetCodeByIdAsync(long id)
        {
            var sql = $@"SELECT Code
  FROM TblTafzili 
 WHERE ID = {id}";
            return await _connectionContext.ExecuteScalarAsync<long>(sql);
        }

        /// <summary>
        /// Returns null when no account has the code.
        /// </summary>
        public async Task<string?> GetNameAsync(long code)
        {
            var sql = $@"SELECT Name 
  FROM Tbltafzili
 WHERE Code = {code}";
            return await _connectionContext.QueryFirstOrDefaultAsync<string>(sql);
        }

        /// <summary>
        /// The three link and existence checks count matching rows. Any count above zero means
        /// true, whatever the branch.
        /// </summary>
        public async Task<bool> HasLinkCurrencyTypeAsync(long currencyTypeCode)
        {
            var sql = $"SELECT COUNT(*) FROM Tbltafzili WHERE CodeArz = {currencyTypeCode}";
            return await _connectionContext.ExecuteScalarAsync<long>(sql) > 0;
        }

        public async Task<bool> HasLinkDetailAccountGroupAsync(long detailAccountGroupCode)
        {
            var sql = $@"SELECT COUNT(*) 
FROM TblTafzili 
WHERE CodeMoain = {detailAccountGroupCode}";
            return await _connectionContext.ExecuteScalarAsync<long>(sql) > 0;
        }

        public async Task<bool> IsEntityExistsAsync(long code)
        {
            var sql = $@"SELECT COUNT(*) 
FROM TblTafzili
WHERE Code = {code}";
            return await _connectionContext.ExecuteScalarAsync<long>(sql) > 0;
        }

        /// <summary>
        /// Spaces are removed on both sides before comparing, so "Cash Box" matches "CashBox".
        /// Passing the account's own code leaves that row out, which lets an update keep its name.
        /// </summary>
        public async Task<bool> IsDuplicatedAsync(string name, long? code)
        {
            var sql = @"SELECT COUNT(*) 
FROM TblTafzili 
WHERE Replace(Name,' ','') = @Name
" + (code != null ? $"AND Code != {code}" : "");
            return await _connectionContext.ExecuteScalarAsync<long>(sql, new { Name = name.Replace(" ", "") }) > 0;
        }

        /// <summary>
        /// Finds the accounts in one document whose running balance breaks their debit or credit
        /// limit. Only accounts in that document with a nonzero combined limit are checked.
        /// </summary>
        public async Task<IEnumerable<DetailAccountCreditDto>?> GetDetailAccountMaxCredit(long documentNumber, DateTime documentDate, short fiscalYear)
        {
            // The balance is debit minus credit over every document of the fiscal year dated on or
            // before documentDate. For example, with EtebarBD 1000 and a balance of 1200, the row
            // is returned. With EtebarBs 500 and a balance of -600, the row is returned too. A
            // limit of 0 on either side is never checked.
            var sql = $@"SELECT 
   Tf.Code,
   Tf.Name, 
   Tf.ID,
   Tf.EtebarBD,
   MaxCredit = Tf.EtebarBs,
   MaxDebit = Tf.EtebarBD,
   T2.Balance 
FROM Tbltafzili Tf WITH(NOLOCK)
INNER JOIN (
   SELECT 
       Tf.Code,
       Balance = (SUM(Dt.Badahkar)- SUM(Dt.Bastankar)) 
   FROM TblDetail Dt WITH(NOLOCK)
   INNER JOIN TblSanad Sn ON Sn.Code = Dt.Sanad_No AND Sn.SalMali = Dt.SalMali 
   INNER JOIN (
       SELECT DISTINCT 
           Dt.Hasab_No,
           Etebar = ISNULL(EtebarBD,0)+ISNULL(EtebarBs,0)  
       FROM TBLDETAIL Dt WITH(NOLOCK)   
       INNER JOIN Tbltafzili Tf ON Tf.Code = Dt.Hasab_No 
                               AND ISNULL(EtebarBD,0)+ISNULL(EtebarBs,0)  > 0 
       WHERE Sanad_No = {documentNumber}
           AND SalMali = {fiscalYear}
       )T ON T.Hasab_No = Dt.Hasab_No 
   INNER JOIN Tbltafzili Tf ON Tf.Code = Dt.Hasab_No 
   WHERE Dt.SalMali = {fiscalYear}
       AND Sn.Doc_DateM <= @DocumentDate
   GROUP BY Tf.Code  
   )T2 ON T2.Code=Tf.Code 
WHERE (T2.Balance > ISNULL(EtebarBD,0) AND ISNULL(EtebarBD,0) > 0) OR (T2.Balance < (EtebarBs*-1) AND ISNULL(EtebarBs,0) > 0) ";
            return await _connectionContext.QueryAsync<DetailAccountCreditDto>(sql, new { DocumentDate = documentDate });
        }
        
        /// <summary>
        /// Builds the turnover SQL from the given filters and pages it through the base
        /// GetAllAsync.
        /// </summary>
        public async Task<ResultSet<DetailAccountTurnoverDto>> GetTurnoverAsync(DetailAccountLevel level, long? groupAccountCode,
            long? ledgerAccountCode, long? subsidiaryAccountCode,
            long? detailAccountCode, long? costCenterAccountCode, long? projectAccountCode, DateTime? fromDate, 
            DateTime? toDate, long? fromNumber, long? toNumber, bool? isFinalized, short? fromFiscalYear, short? toFiscalYear, 
            IEnumerable<AccDocumentType> types, IEnumerable<DocumentStateTurnover> states,
            IEnumerable<SystemModule> issuerSystems, bool hasTurnover, bool hasBalance, string? filter = null, string? sort = null, int pageNo = 0)
        {
            var sql = GetTurnoverSql(level, groupAccountCode, ledgerAccountCode, subsidiaryAccountCode, detailAccountCode, costCenterAccountCode, projectAccountCode, fromDate, toDate, fromNumber, toNumber, isFinalized, fromFiscalYear, toFiscalYear, types, states,issuerSystems, hasTurnover, hasBalance);
            return await GetAllAsync<DetailAccountTurnoverDto>(sql, filter, pageNo, sort, param: new {FromDate=fromDate,ToDate=toDate});
        }

        /// <summary>
        /// Sends the same turnover SQL to GetActionFooterAsync with the footer expression, which
        /// gives the totals over the filtered rows rather than a page.
        /// </summary>
        public async Task<AccountTurnoverActionDto?> GetTurnoverActionAsync(string actionFooter,DetailAccountLevel level, long? groupAccountCode,
            long? ledgerAccountCode, long? subsidiaryAccountCode,
            long? detailAccountCode, long? costCenterAccountCode, long? projectAccountCode, DateTime? fromDate, 
            DateTime? toDate, long? fromNumber, long? toNumber, bool? isFinalized, short? fromFiscalYear, short? toFiscalYear, 
            IEnumerable<AccDocumentType> types, IEnumerable<DocumentStateTurnover> states,
            IEnumerable<SystemModule> issuerSystems, bool hasTurnover, bool hasBalance, string? filter = null)
        {            
            var sql = GetTurnoverSql(level, groupAccountCode, ledgerAccountCode, subsidiaryAccountCode, detailAccountCode, costCenterAccountCode, projectAccountCode, fromDate, toDate, fromNumber, toNumber, isFinalized, fromFiscalYear, toFiscalYear, types, states,issuerSystems, hasTurnover, hasBalance);
            return await GetActionFooterAsync<AccountTurnoverActionDto>(actionFooter, sql, filter);
        }

        private string GetTurnoverSql(DetailAccountLevel level, long? groupAccountCode,
            long? ledgerAccountCode, long? subsidiaryAccountCode,
            long? detailAccountCode, long? costCenterAccountCode, long? projectAccountCode, 
            DateTime? fromDate, DateTime? toDate, long? fromNumber, long? toNumber, 
            bool? isFinalized, short? fromFiscalYear, short? toFiscalYear, 
            IEnumerable<AccDocumentType> types, IEnumerable<DocumentStateTurnover> states, 
            IEnumerable<SystemModule> issuerSystems,
            bool hasTurnover, bool hasBalance)
        {
            // Chooses the V_Hs_Artikl column whose sums are grouped and joined to each account's
            // code.
            var levelSql = level switch
            {
                DetailAccountLevel.Detail => "Hasab_No",
                DetailAccountLevel.CostCenter => "Mhazineh_no",
                DetailAccountLevel.Project => "Project_No",
                _ => ""
            };
            // The LEFT JOIN keeps accounts with no entries. Their turnover and balances stay NULL,
            // so the hasTurnover and hasBalance filters, which need sums above 0, drop them.
            // Example: debit 300 and credit 100 give a DebitBalance of 200 and a CreditBalance of
            // 0.
            return @$"SELECT * FROM (
   SELECT 
       Rz.Code,
       Rz.Name,
       Rz.LatinName,
       Rz.Id,
       DebitTurnover = Badahkar,
       CreditTurnover = Bastankar,
       DebitBalance =  IIF(Bastankar > Badahkar , 0 , Badahkar - Bastankar) ,
       CreditBalance =  IIF(Badahkar > Bastankar , 0 , Bastankar - Badahkar),
       GroupName = NameMoain,
       GroupCode = CodeMoain
   FROM VTblTafzili RZ 
   LEFT JOIN (
       SELECT Code = {levelSql}, 
           Badahkar = SUM(Badahkar),
           Bastankar = SUM(Bastankar)
       FROM V_Hs_Artikl 
       WHERE (1 = 1)  
           {(types != null ? $"AND CodeSanadType IN ({(types.Any() is false ? "-1" : types.Select(x => (int)x).Join(","))})" : "")}
           {(issuerSystems!=null? $"AND SystemSanad IN ({(issuerSystems.Any()? issuerSystems.Select(x=>"'"+GetSystemName(x) +"'").Join(","): "'-1'")})":"")}
           {(states != null && states.Contains(DocumentStateTurnover.Temp).Not() && states.Contains(DocumentStateTurnover.Certain) ? "AND Gatee = 1" : "")}
           {(states != null && states.Contains(DocumentStateTurnover.Certain).Not() && states.Contains(DocumentStateTurnover.Temp) ? "AND Gatee = 0" : "")}
           {(groupAccountCode.HasValue ? $"AND Code_Group = {groupAccountCode}" : "")} 
           {(ledgerAccountCode.HasValue ? $"AND CodeKol = {ledgerAccountCode}" : "")} 
           {(subsidiaryAccountCode.HasValue ? $"AND Moain_No = {subsidiaryAccountCode}" : "")} 
           {(detailAccountCode.HasValue ? $"AND hasab_no = {detailAccountCode}" : "")} 
           {(costCenterAccountCode.HasValue ? $"AND Mhazineh_No = {costCenterAccountCode}" : "")} 
           {(projectAccountCode.HasValue ? $"AND Project_No = {projectAccountCode}" : "")} 
           {(fromNumber.HasValue ? $"AND Sanad_No >= {fromNumber}" : "")}
           {(toNumber.HasValue ? $"AND Sanad_No <= {toNumber}" : "")}
           {(isFinalized.HasValue ? $"AND IssanadUpdated = {isFinalized.ToInt(-1)}" : "")}
           {(fromFiscalYear.HasValue && fromFiscalYear == toFiscalYear? $"AND SalMali ={fromFiscalYear}":"")}
           {(fromFiscalYear.HasValue && fromFiscalYear != toFiscalYear ? $"AND SalMali >= {fromFiscalYear}" : "")}
           {(toFiscalYear.HasValue && toFiscalYear != fromFiscalYear ? $"AND SalMali <= {toFiscalYear}" : "")}
           {(fromDate != null ? "AND Doc_DateM >= " + fromDate.GetSystemDateToSql() : "")}
           {(toDate != null ? "AND Doc_DateM <= " + toDate.GetSystemDateToSql() : "")}
           {(_branchCode != null ? $"AND CodeOwnerShobeh = {_branchCode}" : "")}
       GROUP BY {levelSql}
       )T ON T.Code = Rz.Code 
   WHERE 1=1
       {(level == DetailAccountLevel.Detail ? "AND Kol_State NOT IN (20, 22) " : "")}
       {(level == DetailAccountLevel.CostCenter ? "AND kol_state>= 20 AND Rz.CodeKol = 991" : "")}
       {(level == DetailAccountLevel.Project ? "AND kol_state>= 20 AND Rz.CodeKol = 990" : "")}
)T 
WHERE 1=1   
{(subsidiaryAccountCode != null ? $" AND Code IN (SELECT Code FROM VTblTafzili_MoainLink WHERE Moain_No = {subsidiaryAccountCode}) " : "")}
{(hasTurnover ? " AND DebitTurnover + CreditTurnover > 0 " : "" )}
{(hasBalance ? " AND DebitBalance + CreditBalance > 0 " : "")}";
        }

        /// <summary>
        /// Shared SELECT for the single-row lookups and the plain listing. Every key left null
        /// drops its condition, and all the keys given are combined with AND.
        /// </summary>
        private string GetSql(long? code = null, long? id = null, long? groupCode = null)
        {
            return $@"SELECT Tf.Code,
   Tf.Name,
   Tf.LatinName,
   Tf.Id,
   CurrencyTypeCode = Tf.CodeArz,
   CurrencyTypeName = Az.Name,
   CurrencyTypeDecimalCount = Az.DecimalCount,
   GroupCode = Tf.Codemoain,
   GroupName = Mo.Name,
   MaxDebit = Tf.EtebarBD
FROM Tbltafzili Tf 
INNER JOIN HS_Arzha Az ON Az.Code = Tf.CodeArz 
INNER JOIN tblMoain Mo ON Mo.Code = Tf.CodeMoain 
WHERE (1=1)
   {(code.HasValue ? $"AND Tf.Code={code}" : "")}
   {(id.HasValue ? $"AND Tf.Id={id}" : "")}
   {(groupCode.HasValue ? $"AND Tf.CodeMoain = {groupCode}" : "")}
   {(_branchCode != null ? $"AND Tf.CodeShobeh = {_branchCode}" : "")}";
        }

        /// <summary>
        /// Writes a general log entry keyed on Code, with a translated account label. The user code
        /// becomes 0 when there is no login info.
        /// </summary>
        public async Task InsertLogAsync(string description, string operationName, string keyValue)
        {
            await InsertGeneralLogAsync(description, operationName,
                _tokenHelper.LoginInfo?.UserCode.ToInt(-1) ?? 0, keyValue, "Code",
                _translate.GetValue("حساب تفصیل"));
        }
    }
}
