using Dapper;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Accounting;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.Account;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.LedgerAccount;
using RENNOTIA.Valtelix.Application.Enums.Accounting;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Accounting;
using RENNOTIA.Valtelix.Domain.Enums;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.Accounting;

internal sealed class LedgerAccountRepository : GenericRepository, ILedgerAccountRepository
{
   private ITokenHelper tokenHelper;
   private ITranslate translate;
   public LedgerAccountRepository(IConnectionContext connectionContext, ITokenHelper tokenHelper, ITranslate translate) : base(connectionContext)
   {
      this.tokenHelper = tokenHelper;
      this.translate = translate;
   }
   public async Task InsertAsync(LedgerAccount entity)
   {
      var sql = $@"INSERT INTO Tblkol (
   Code,
   Name,
   LatinName,
   Code_Group,
   State,
   Code_SoratMali)
VALUES (
   @Code,
   @Name,
   @LatinName,
   @GroupAccountCode,
   @State,
   @FinancialStatementCode)";
      // The Code value returned by the statement is written back onto the entity through the
      // output mapping.
      await _connectionContext.ExecuteScalarAsync<long>(sql, new DynamicParameters(entity).Output(entity, x => x.Code));
   }
   public async Task UpdateAsync(LedgerAccount entity)
   {
      // The group code is not updated, so an account stays under the group it was created in.
      var sql = $@"UPDATE Tblkol 
SET Name = @Name,
    LatinName = @LatinName,   
   State = @State,
   Code_SoratMali = @FinancialStatementCode
WHERE Code = @Code ";
      await _connectionContext.ExecuteAsync(sql, entity);
   }
      
   public async Task DeleteAsync(long code)
   {
      var sql = $@"DELETE Tblkol 
WHERE Code = {code}";
      await _connectionContext.ExecuteAsync(sql);
   }

   public async Task<LedgerAccountDto> GetAsync(long code)
   {
      string sql = GetSql(code: code);
      return await _connectionContext.QueryFirstOrDefaultAsync<LedgerAccountDto>(sql);
   }

   /// <summary>
   /// A page number of -1 is passed through to the base paging unchanged.
   /// </summary>
   public async Task<ResultSet<LedgerAccountDto>> GetAllAsync(long? groupCode = null, string? filter = null, string? sort = null, int pageNo = -1)
   {
      string sql = GetSql(groupCode: groupCode);
      return await GetAllAsync<LedgerAccountDto>(sql, filter, pageNo, sort);
   }

   public async Task<ResultSet<CodeNameModel>> GetItemsAsync(string? search = null, string? selectedCode = null, int page = 0)
   {
      // The selected code is passed to the sort so the current choice can be placed within the
      // page of a pick-list.
      string sortSql = GetSortCombo(selectedCode, nameof(CodeNameModel.Code));
      string filterSql = GetFilterCombo(search, nameof(CodeNameModel.Code), nameof(CodeNameModel.Name));
      string sql = $@"SELECT {nameof(CodeNameModel.Code)},
   {nameof(CodeNameModel.Name)}
FROM TblKol ";
      return await GetAllAsync<CodeNameModel>(sql, filterSql, page, sortSql);
   }

   /// <summary>
   /// Only accounts with State 0 are counted.
   /// </summary>
   public async Task<long> GetCountAsync()
   {
      string sql = $@"SELECT COUNT(*) 
FROM Tblkol 
WHERE State=0";
      return await _connectionContext.ExecuteScalarAsync<long>(sql);
   }

   public async Task<long> GetMaxCodeAsync(long groupAccountCode)
   {
      short headerLength = tokenHelper.LoginInfo!.LedgerAccountLength;
      short groupLength = tokenHelper.LoginInfo!.GroupAccountLength;
      // Only the first (ledger length - group length) characters of this string are used, so that
      // difference must not exceed its fifty characters.
      string zeros = "00000000000000000000000000000000000000000000000000";
      // The next code is one past the highest code that starts with the group's digits, but never
      // below the group code followed by (ledger length - group length) zeros, plus one. Example:
      // group 12, ledger length 4, group length 2 gives a floor of 1200, so an empty group yields
      // 1201 and an existing 1207 yields 1208.
      string sql = $@"DECLARE @Code bigint
SET @Code = (SELECT ISNULL(MAX(Code),0)+1 FROM TblKol WHERE Code LIKE N'{groupAccountCode}%')
IF @Code < CAST({groupAccountCode} * 1{zeros.Left(length: headerLength - groupLength)} as bigint)
   SET @Code = CAST({groupAccountCode} * 1{zeros.Left(length: headerLength - groupLength)} as bigint) + 1
SELECT @Code   ";
      return await _connectionContext.ExecuteScalarAsync<long>(sql);
   }

   public async Task<bool> HasLinkGroupAccountAsync(long groupCode)
   {
      string sql = $@"SELECT COUNT(*) 
FROM TblKol 
WHERE Code_Group = {groupCode}";
      return await _connectionContext.ExecuteScalarAsync<long>(sql) > 0;
   }

   public async Task<bool> IsEntityExistsAsync(long code)
   {
      string sql = $@"SELECT COUNT(*) 
FROM Tblkol 
WHERE Code = {code}";
      return await _connectionContext.ExecuteScalarAsync<long>(sql) > 0;
   }

   /// <summary>
   /// Names are compared with every space removed on both sides, so "Cash Box" and "CashBox" count
   /// as duplicates. Passing a code excludes that account, so an edit does not match itself.
   /// </summary>
   public async Task<bool> IsDuplicatedAsync(string name, long? code)
   {
      string sql = $@"SELECT COUNT(*) 
FROM Tblkol 
WHERE Replace(Name,' ','') = @Name
{(code.HasValue ? $"AND Code != {code}" : "")}";
      return await _connectionContext.ExecuteScalarAsync<long>(sql, new { Name = name.Replace(" ", "") }) > 0;
   }

   #region Turnover

   public async Task<ResultSet<LedgerAccountTurnoverDto>> GetTurnoverAsync(
      long? groupAccountCode, long? subsidiaryAccountCode, long? detailAccountCode, long? costCenterAccountCode, long? projectAccountCode,
      DateTime? fromDate, DateTime? toDate, long? fromNumber, long? toNumber, bool? isFinalized, short? fromFiscalYear, short? toFiscalYear,
      IEnumerable<AccDocumentType>? types, IEnumerable<DocumentStateTurnover>? states, IEnumerable<SystemModule>? issuerSystems, 
      bool hasTurnover, bool hasBalance, string? filter = null, string? sort = null, int pageNo = 0)
   {
      string sql = GetTurnoverSql(
         groupAccountCode, subsidiaryAccountCode, detailAccountCode, costCenterAccountCode, projectAccountCode, fromDate, toDate, fromNumber, toNumber,
         isFinalized, fromFiscalYear, toFiscalYear, types, states, issuerSystems, hasTurnover, hasBalance);
      return await GetAllAsync<LedgerAccountTurnoverDto>(sql, filter, pageNo, sort);

   }

   public async Task<AccountTurnoverActionDto?> GetTurnoverActionAsync(
      string actionFooter, long? groupAccountCode, long? subsidiaryAccountCode, long? detailAccountCode, long? costCenterAccountCode, long? projectAccountCode,
      DateTime? fromDate, DateTime? toDate, long? fromNumber, long? toNumber, bool? isFinalized, short? fromFiscalYear, short? toFiscalYear,
      IEnumerable<AccDocumentType>? types, IEnumerable<DocumentStateTurnover>? states, IEnumerable<SystemModule>? issuerSystems, 
      bool hasTurnover, bool hasBalance, string? filter = null)
   {
      string sql = GetTurnoverSql(
         groupAccountCode, subsidiaryAccountCode, detailAccountCode, costCenterAccountCode, projectAccountCode, fromDate, toDate, fromNumber, toNumber,
         isFinalized, fromFiscalYear, toFiscalYear, types, states, issuerSystems, hasTurnover, hasBalance);
      return await GetActionFooterAsync<AccountTurnoverActionDto>(actionFooter, sql, filter);

   }
   private string GetTurnoverSql(
         long? groupAccountCode, long? subsidiaryAccountCode, long? detailAccountCode, long? costCenterAccountCode, long? projectAccountCode,
         DateTime? fromDate, DateTime? toDate, long? fromNumber, long? toNumber, bool? isFinalized, short? fromFiscalYear, short? toFiscalYear,
         IEnumerable<AccDocumentType>? types, IEnumerable<DocumentStateTurnover>? states, IEnumerable<SystemModule>? issuerSystems,
         bool hasTurnover, bool hasBalance)
   {
      // Accounts without matching lines still appear with zero turnover because of the LEFT JOIN;
      // only ledger accounts with State at most 2 that have at least one subsidiary account are
      // listed. The hasTurnover and hasBalance filters run on the outer query so they can use the
      // computed columns.
      return $@"SELECT * FROM (
   SELECT 
       KO.Code,
       KO.Name,
       GroupAccountCode = Code_Group,
       GroupAccountName = HG.Name,
       DebitTurnover = ISNULL(Gr_Badahkar, 0),
       CreditTurnover = ISNULL(Gr_Bestankar, 0),
       DebitBalance = ISNULL(NULLIF(ABS(Gr_Badahkar - Gr_Bestankar), -(Gr_Badahkar - Gr_Bestankar)), 0),
       CreditBalance = ISNULL(NULLIF(ABS(Gr_Badahkar - Gr_Bestankar), (Gr_Badahkar - Gr_Bestankar)), 0)
   FROM Tblkol KO 
   LEFT JOIN (
       SELECT CodeKol,
           Gr_Badahkar = SUM(Badahkar),
           Gr_Bestankar = SUM(Bastankar) 
       FROM V_Hs_Artikl 
       WHERE (1 = 1) 
           AND CodeSanadType IN ({(!types.Any() ? "-1" : types.Select(x => (int)x).Join(","))})
           {(issuerSystems != null ? $"AND SystemSanad IN ({(!issuerSystems.Any() ? "'-1'" : issuerSystems.Select(x => $"'{GetSystemName(x)}'").Join(","))})" : "")}
           {(states != null && !states.Contains(DocumentStateTurnover.Unfinalized) && states.Contains(DocumentStateTurnover.Finalized) ? "AND Gatee = 1" : "")}
           {(states != null && !states.Contains(DocumentStateTurnover.Finalized) && states.Contains(DocumentStateTurnover.Unfinalized) ? "AND Gatee = 0" : "")}
           {(groupAccountCode.HasValue ? $"AND Code_Group = {groupAccountCode}" : "")} 
           {(subsidiaryAccountCode.HasValue ? $"AND Moain_No = {subsidiaryAccountCode}" : "")} 
           {(detailAccountCode.HasValue ? $"AND hasab_no = {detailAccountCode}" : "")} 
           {(costCenterAccountCode.HasValue ? $"AND Mhazineh_No = {costCenterAccountCode}" : "")} 
           {(projectAccountCode.HasValue ? $"AND Project_No = {projectAccountCode}" : "")} 
           {(fromNumber.HasValue ? $"AND Sanad_No >= {fromNumber}" : "")}
           {(toNumber.HasValue ? $"AND Sanad_No <= {toNumber}" : "")}
           {(isFinalized.HasValue ? $"AND IssanadUpdated = {isFinalized.ToInt()}" : "")}
           {(fromFiscalYear.HasValue && fromFiscalYear == toFiscalYear ? $"AND SalMali ={fromFiscalYear}" : "")}
           {(fromFiscalYear.HasValue && fromFiscalYear != toFiscalYear ? $"AND SalMali >= {fromFiscalYear}" : "")}
           {(toFiscalYear.HasValue && fromFiscalYear != toFiscalYear ? $"AND SalMali <= {toFiscalYear}" : "")}
           {(fromDate.HasValue ? "AND Doc_DateM >= " + fromDate.GetSystemDateToSql() : "")}
           {(toDate.HasValue ? "AND Doc_DateM <= " + toDate.GetSystemDateToSql() : "")}
           {(tokenHelper.LoginInfo!.BranchCode.HasValue ? $"AND CodeOwnerShobeh = {tokenHelper.LoginInfo!.BranchCode}" : "")}
       GROUP BY CodeKol 
       )Tmp ON Ko.Code = Tmp.CodeKol 
   INNER JOIN Hesab_Groups Hg ON Hg.Code = Ko.Code_Group 
   WHERE Ko.Code IN (
       SELECT DISTINCT Ko.Code 
       FROM Tblmoain Mo 
       INNER JOIN Tblkol Ko ON Ko.Code = Mo.CodeKol 
       WHERE Ko.State <= 2 
           {(groupAccountCode.HasValue ? $"AND Code_Group = {groupAccountCode}" : "")} 
           {(subsidiaryAccountCode.HasValue ? $"AND Mo.Code = {subsidiaryAccountCode}" : "")} 
       )
   ) T
WHERE 1=1   
   {(hasTurnover ? " AND DebitTurnover + CreditTurnover > 0 " : "")}
   {(hasBalance ? " AND DebitBalance + CreditBalance > 0 " : "")}";
   }
   #endregion Turnover
   public async Task InsertLogAsync(string description, string operationName, string keyValue)
   {
      // When no login info is present the log is written under user code 0.
      await InsertGeneralLogAsync(description, operationName, tokenHelper.LoginInfo?.UserCode.ToInt() ?? 0, keyValue, nameof(LedgerAccount.Code), translate.GetValue("حساب کل"));
   }
   private string GetSql(long? groupCode = null, long? code = null)
   {
      return $@"SELECT 
   Code,
   Name,
   LatinName,
   State,
   GroupCode = Code_Group,
   FinancialStatementCode = Code_SoratMali,
   ChildCount = (
       SELECT COUNT(*) 
       FROM TblMoain 
       WHERE CodeKol = K.Code
       ) 
FROM TblKol K 
WHERE 1=1
{(groupCode.ToLong(-1) > 0 ? $"AND Code_Group = {groupCode}" : "")}
{(code.HasValue ? $"AND Code = {code}" : "")}";
   }
}
