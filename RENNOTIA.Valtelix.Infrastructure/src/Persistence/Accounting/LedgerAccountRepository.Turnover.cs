/*
 * Builds and runs T-SQL for ledger accounts: the next free ledger account code inside a group, and
 * a turnover report that lists each ledger account with its summed debit and credit lines and a
 * one-sided balance. GetTurnoverAsync and both GetTurnoverActionAsync overloads share one query
 * text from GetTurnoverSql. The first pages that query through GetAllAsync, the second passes it
 * with a footer expression to GetActionFooterAsync, and the shorter overload drops the state and
 * issuer system filters. Each filter becomes a SQL clause only when its argument is given. The
 * login's branch and account code lengths are read from _tokenHelper.LoginInfo, which must be set.
 */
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

internal sealed partial class LedgerAccountRepository : GenericRepository, ILedgerAccountRepository
{

   /// <summary>
   /// Returns the code the next ledger account in the group should take. The LIKE test compares
   /// codes by their leading digits as text, so every code that begins with the group's digits
   /// counts toward the maximum, whatever its length.
   /// </summary>
   public async Task<long> GetMaxCodeAsync(long groupAccountCode)
   {
      // Both lengths come from the login, and their difference sets how many zeros follow the
      // leading 1 in the multiplier: a difference of 3 gives 1000, which turns group 7 into 7000.
      short headerLength = _tokenHelper.LoginInfo!.LedgerAccountLength;
      short groupLength = _tokenHelper.LoginInfo!.GroupAccountLength;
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

   #region Turnover

   /// <summary>
   /// Lists ledger accounts with their turnover for the given filters. Each null argument leaves
   /// its filter out, and filter, sort and pageNo are handed to GetAllAsync together with the
   /// generated query.
   /// </summary>
   public async Task<ResultSet<LedgerAccountTurnoverDto>> GetTurnoverAsync(
      long? groupAccountCode, long? subsidiaryAccountCode, long? detailAccountCode, long? costCenterAccountCode, long? projectAccountCode,
      DateTime? fromDate, DateTime? toDate, long? fromNumber, long? toNumber, bool? isFinalized, short? fromFiscalYear, short? toFiscalYear,
      IEnumerable<AccDocumentType>? types, IEnumerable<DocumentStateTurnover>? states, IEnumerable<SystemModule>? issuerSystems, 
      bool hasTurnover, bool hasBalance, string? filter = null, string? sort = null, int pageNo = 0)
   {
      // DebitBalance and CreditBalance split the net (debit minus credit) by its sign. Debit 500
      // and credit 200 give 300 and 0; debit 200 and credit 500 give 0 and 300. Equal sums, or an
      // account with no lines, give 0 and 0, so hasBalance drops that row.
      string sql = GetTurnoverSql(
         groupAccountCode, subsidiaryAccountCode, detailAccountCode, costCenterAccountCode, projectAccountCode, fromDate, toDate, fromNumber, toNumber,
         isFinalized, fromFiscalYear, toFiscalYear, types, states, issuerSystems, hasTurnover, hasBalance);
      return await GetAllAsync<LedgerAccountTurnoverDto>(sql, filter, pageNo, sort);

   }

   /// <summary>
   /// Computes the footer for the same turnover query and passes actionFooter through unchanged.
   /// The footer agrees with the list only when both calls get the same arguments.
   /// </summary>
   public async Task<AccountTurnoverActionDto?> GetTurnoverActionAsync(
      string actionFooter, long? groupAccountCode, long? subsidiaryAccountCode, long? detailAccountCode, long? costCenterAccountCode, long? projectAccountCode,
      DateTime? fromDate, DateTime? toDate, long? fromNumber, long? toNumber, bool? isFinalized, short? fromFiscalYear, short? toFiscalYear,
      IEnumerable<AccDocumentType>? types, IEnumerable<DocumentStateTurnover>? states, IEnumerable<SystemModule>? issuerSystems, 
      bool hasTurnover, bool hasBalance, string? filter = null)
   {
      // Accounts whose Code_Group has no Hesab_Groups row never appear, because that join is
      // inner. When the login has a branch code, lines from other branches are left out of the
      // sums.
      string sql = GetTurnoverSql(
         groupAccountCode, subsidiaryAccountCode, detailAccountCode, costCenterAccountCode, projectAccountCode, fromDate, toDate, fromNumber, toNumber,
         isFinalized, fromFiscalYear, toFiscalYear, types, states, issuerSystems, hasTurnover, hasBalance);
      return await GetActionFooterAsync<AccountTurnoverActionDto>(actionFooter, sql, filter);

   }
   /// <summary>
   /// The footer without the state and issuer system filters: documents of every state and every
   /// issuer system count.
   /// </summary>
   public async Task<AccountTurnoverActionDto?> GetTurnoverActionAsync(
      string actionFooter, long? groupAccountCode, long? subsidiaryAccountCode, long? detailAccountCode, long? costCenterAccountCode, long? projectAccountCode,
      DateTime? fromDate, DateTime? toDate, long? fromNumber, long? toNumber, bool? isFinalized, short? fromFiscalYear, short? toFiscalYear,
      IEnumerable<AccDocumentType>? types,
      bool hasTurnover, bool hasBalance, string? filter = null)
      => await GetTurnoverActionAsync(actionFooter, groupAccountCode, subsidiaryAccountCode, detailAccountCode, costCenterAccountCode, projectAccountCode,
         fromDate, toDate, fromNumber, toNumber, isFinalized, fromFiscalYear, toFiscalYear,
         types, null, null, hasTurnover, hasBalance, filter);

   /// <summary>
   /// Filters on V_Hs_Artikl change only the sums, while the group and subsidiary codes also limit
   /// which accounts are listed. A null list adds no clause, but an empty types or issuerSystems
   /// list still adds IN with -1 as its only value. The state filter sets Gatee only when exactly
   /// one of Certain and Temp is chosen: Certain alone gives 1, Temp alone gives 0. When the from
   /// and to years are equal, SalMali must match that year; otherwise each year given becomes a
   /// bound, so a to year alone sets only the upper bound.
   /// </summary>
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
           {(types != null ? $"AND CodeSanadType IN ({(!types.Any() ? "-1" : types.Select(x => (int)x).Join(","))})" : "")}
           {(issuerSystems != null ? $"AND SystemSanad IN ({(!issuerSystems.Any() ? "'-1'" : issuerSystems.Select(x => $"'{GetSystemName(x)}'").Join(","))})" : "")}
           {(states != null && !states.Contains(DocumentStateTurnover.Temp) && states.Contains(DocumentStateTurnover.Certain) ? "AND Gatee = 1" : "")}
           {(states != null && !states.Contains(DocumentStateTurnover.Certain) && states.Contains(DocumentStateTurnover.Temp) ? "AND Gatee = 0" : "")}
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
           {(_tokenHelper.LoginInfo!.BranchCode.HasValue ? $"AND CodeOwnerShobeh = {_tokenHelper.LoginInfo!.BranchCode}" : "")}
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
   #endregion
}
