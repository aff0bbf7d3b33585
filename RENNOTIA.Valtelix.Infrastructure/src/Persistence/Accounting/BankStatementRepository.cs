/*
 * Persists bank statements with Dapper SQL across three tables: headers in Hs_ConfilictBank, their
 * rows in Hs_confilict_Riz, and links to rows in Hs_LinkConfilict. Inserts can let the database
 * choose the next code as MAX+1; that code is then written back into the entity through an output
 * parameter. Header reads are limited to the logged-in branch when one is set. List results have
 * their stored dates converted to local form after the query returns.
 */
using System.Globalization;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Accounting;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.BankStatement;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using Dapper;
using Utils;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.Accounting;

internal sealed class BankStatementRepository : GenericRepository, IBankStatementRepository
{
   #region constructors

   private readonly ITokenHelper _tokenHelper;
   private readonly ITranslate _translate;
   /// <summary>
   /// The branch code is read once, when the repository is built. When it is null, GetSql adds no
   /// branch filter and headers of every branch are returned.
   /// </summary>
   private readonly long? _branchCode;

   public BankStatementRepository(IConnectionContext connectionContext,
      ITokenHelper tokenHelper,
      ITranslate translate)
      : base(connectionContext)
   {
      _tokenHelper = tokenHelper;
      _translate = translate;

      _branchCode = _tokenHelper.LoginInfo.BranchCode;
   }

   #endregion

   #region BankStatement

   public async Task InsertAsync(Domain.Entities.Accounting.BankStatement entity)
   {
      // When entity.Code <= 0, the batch first sets @Code to MAX(Code)+1. For example, a highest
      // code of 41 gives 42, and an empty table gives 1. Otherwise the supplied code is inserted.
      // The Output mapping copies @Code back into entity.Code once the command finishes.
      string sql = $@"{(entity.Code <= 0 ? " SET @Code = (SELECT ISNULL(MAX(Code),0)+1 FROM Hs_ConfilictBank ) " : "")}
INSERT INTO Hs_ConfilictBank(
   Code,
   Tafsil_bank,
   Code_Moain,
   Start_DateM,
   Reg_DateM,
   Mandeh_Last,
   IsOnlyFile,
   OrderDesc,
   PatternCode,
   Webservices_Url)
VALUES(
   @Code,
   @BankDetailAccountCode,
   @SubsidiaryAccountCode,
   @StartDate,
   @RegDate,
   @PreviousBalance,
   @IsFileOnly,
   @IsReverseDateTime,
   @PatternCode,
   @WebServiceUrl)";

      await _connectionContext.ExecuteScalarAsync<long>(sql, new DynamicParameters(entity)
         .Output(entity, x => x.Code));
   }

   public async Task UpdateAsync(Domain.Entities.Accounting.BankStatement entity)
   {
      // Reg_DateM is not in the SET list, so the registration date stored at insert is kept.
      string sql = $@"UPDATE Hs_ConfilictBank
SET Tafsil_bank = @BankDetailAccountCode,
   Code_Moain = @SubsidiaryAccountCode,
   Start_DateM = @StartDate,
   Mandeh_Last = @PreviousBalance,
   IsOnlyFile = @IsFileOnly,
   OrderDesc = @IsReverseDateTime,
   PatternCode = @PatternCode,
   Webservices_Url = @WebServiceUrl
WHERE Code = @Code";

      await _connectionContext.ExecuteAsync(sql, new DynamicParameters(entity));
   }

   public async Task DeleteAsync(long code)
   {
      string sql = $"DELETE Hs_ConfilictBank WHERE Code = {code}";

      await _connectionContext.ExecuteAsync(sql);
   }

   /// <summary>
   /// GetSql with a code narrows the query to that header. Null comes back when the code is missing
   /// or belongs to another branch.
   /// </summary>
   public async Task<BankStatementDto> GetAsync(long code)
   {
      string sql = GetSql(code);

      return await _connectionContext.QueryFirstOrDefaultAsync<BankStatementDto>(sql);
   }

   public async Task<BankStatementBalanceDto> GetBalanceAsync(long code, DateTime? toDate)
   {
      // This takes the row with the highest Radif whose date is strictly before toDate, giving the
      // balance carried into that date. When no row qualifies the result is null.
      string sql = $@"SELECT TOP 1 
   Balance = Mandeh,
   ToDate = DatePeigiriM 
FROM Hs_confilict_Riz Rz WITH(NOLOCK) 
WHERE Confilictbank_ref = {code}
   AND DatePeigiriM < {toDate.GetSystemDateToSql()}
ORDER BY Radif DESC ";

      BankStatementBalanceDto result = await _connectionContext.QueryFirstOrDefaultAsync<BankStatementBalanceDto>(sql);
      if (result is not null)
      {
         // The local date is filled only when a row was found.
         result.ToDateLocal = result.ToDate.GetSystemDate();
      }
      return result;
   }

   public async Task<ResultSet<BankStatementDto>> GetAllAsync(string filter = null, string sort = null, int pageNo = -1)
   {
      string sql = GetSql();

      // The date conversion runs on the returned page only. RegDate and LastDate can be null:
      // LastDate is the MAX over the header's rows, so it is null when the header has none.
      var result = await GetAllAsync<BankStatementDto>(sql, filter, pageNo, sort);
      foreach (BankStatementDto item in result.Result)
      {
         item.StartDateLocal = item.StartDate.GetSystemDate();
         item.RegDateLocal = item.RegDate?.GetSystemDate();
         item.LastDateLocal = item.LastDate?.GetSystemDate();
      }

      return result;
   }

   /// <summary>
   /// RecordCount comes from a LEFT JOIN of grouped row counts, so ItemCount is null rather than 0
   /// for a header without rows. WHERE (1=1) lets the optional code and branch conditions each
   /// start with AND.
   /// </summary>
   private string GetSql(long? code = null)
      => $@"SELECT 
   SubsidiaryAccountName = M.Name,
   SubsidiaryAccountCode = Code_Moain,
   BankDetailAccountName= Tf.Name,
   BankDetailAccountCode = Tafsil_bank,
   ItemCount = RecordCount,
   Co.Code,
   PatternCode = Co.PatternCode,
   PreviousBalance = Co.Mandeh_last,
   IsReverseDateTime = Co.OrderDesc,
   IsFileOnly = Co.IsOnlyFile,
   WebServiceUrl = webservices_url,
   LastDate= (SELECT MAX(DatePeigiriM) FROM Hs_confilict_Riz WHERE Confilictbank_ref = Co.Code),
   StartDate = Start_DateM,
   RegDate = Reg_DateM
FROM Hs_ConfilictBank Co 
INNER JOIN Tbltafzili Tf ON Tf.Code=Co.Tafsil_bank 
INNER JOIN Tblmoain M ON M.Code=Co.Code_Moain 
LEFT JOIN (
   SELECT 
       Confilictbank_ref,
       RecordCount=COUNT(*) 
   FROM Hs_confilict_Riz 
   GROUP BY Confilictbank_ref 
) Rz ON Rz.Confilictbank_ref=Co.Code 
WHERE (1=1) 
   {(code.HasValue ? $"AND Co.Code={code}" : "")}
   {(_branchCode.HasValue ? $" AND Tf.CodeShobeh = {_branchCode}" : "")}";


   #endregion

   #region BankStatementItem

   public async Task InsertItemAsync(Domain.Entities.Accounting.BankStatementItem entity)
   {
      // This uses the same MAX+1 numbering as the header insert, applied to CodeRiz, with the new
      // code written back into entity.Code.
      string sql = $@"{(entity.Code <= 0 ? " SET @Code = (SELECT ISNULL(MAX(CodeRiz),0)+1 FROM Hs_confilict_Riz ) " : "")}
INSERT INTO Hs_confilict_Riz( 
   CodeRiz, 
   Confilictbank_ref,
   Radif,
   Summery,
   Debit,
   Credit,
   Mandeh,
   CodePeigiri,
   DatePeigiriM,
   Description) 
VALUES(
   @Code,
   @BankStatementCode,
   @Index,
   @Summary,
   @Debit,
   @Credit,
   @Balance,
   @TrackingCode,
   @TrackingDate,
   @Description)";


      await _connectionContext.ExecuteScalarAsync<long>(sql, new DynamicParameters(entity)
         .Output(entity, x => x.Code));
   }

   public async Task UpdateItemAsync(Domain.Entities.Accounting.BankStatementItem entity)
   {
      string sql = $@"UPDATE Hs_confilict_Riz 
SET Confilictbank_ref = @BankStatementCode,
   Radif = @Index,
   Summery = @Summary,
   Debit = @Debit,
   Credit = @Credit,
   Mandeh = @Balance,
   CodePeigiri = @TrackingCode,
   DatePeigiriM = @TrackingDate,
   Description  = @Description
WHERE CodeRiz = @Code";

      await _connectionContext.ExecuteAsync(sql, new DynamicParameters(entity));
   }

   public async Task DeleteItemAsync(IEnumerable<long> itemCodes)
   {
      // The codes are written into the statement as a comma-separated literal list and are not
      // parameters.
      string sql = $"DELETE Hs_confilict_Riz WHERE CodeRiz IN ({itemCodes.Join(",")})";

      await _connectionContext.ExecuteAsync(sql);
   }

   public async Task<ResultSet<BankStatementItemDto>> GetAllItemAsync(DateTime? fromDate = null,
      DateTime? toDate = null,
      long? bankStatementCode = null,
      bool? hasDiscrepancyLink = null,
      string selectionCriteria = null,
      string filter = null,
      string sort = null,
      int pageNo = 0)
   {
      // The same SQL builder serves both the paged list and the footer aggregate in
      // GetItemActionAsync, so both see the same set of rows.
      string sql = GetItemsSql(fromDate, toDate, bankStatementCode, hasDiscrepancyLink, selectionCriteria);

      return await GetAllAsync<BankStatementItemDto>(sql, filter, pageNo, sort);
   }

   public async Task<BankStatementItemActionDto> GetItemActionAsync(string actionFooter,
      DateTime? fromDate = null,
      DateTime? toDate = null,
      long? bankStatementCode = null,
      bool? hasDiscrepancyLink = null,
      string selectionCriteria = null,
      string filter = null)
   {
      string sql = GetItemsSql(fromDate, toDate, bankStatementCode, hasDiscrepancyLink, selectionCriteria);

      return await GetActionFooterAsync<BankStatementItemActionDto>(actionFooter, sql, filter);
   }

   private string GetItemsSql(DateTime? fromDate = null,
      DateTime? toDate = null,
      long? bankStatementCode = null,
      bool? hasDiscrepancyLink = null,
      string selectionCriteria = null)
   {
      // Each filter is appended only when its argument is set. When hasDiscrepancyLink is true,
      // only rows with a link are kept; when false, only rows without one; when null, both.
      // Because of the LEFT JOIN, a row with several links appears once per link.
      return $@"SELECT 
   Code = Rz.CodeRiz,
   [Index] = Rz.Radif,
   TrackingDate = DatePeigiriM ,
   TrackingCode = CodePeigiri,
   Debit,
   Credit,
   Balance = Mandeh,
   Summary = Rz.Summery,
   Description = Rz.Description,
   BankDiscrepancyLinkCode = Li.CodeLink,
   BankStatementCode = Rz.Confilictbank_ref
FROM Hs_confilict_Riz Rz WITH(NOLOCK) 
LEFT JOIN Hs_LinkConfilict Li ON Li.Link_list = Rz.CodeRiz 
WHERE 1=1
   {(fromDate.HasValue ? "AND DatePeigiriM >= " + fromDate.GetSystemDateToSql() : "")}
   {(toDate.HasValue ? "AND DatePeigiriM <= " + toDate.GetSystemDateToSql() : "")}
   {(bankStatementCode.HasValue ? $"AND Rz.Confilictbank_ref={bankStatementCode}" : "")}
   {(selectionCriteria.IsNotEmpty() ? "AND Rz.CodeRiz IN (" + ToCodeList(selectionCriteria) + ")" : "")}
   {(hasDiscrepancyLink.HasValue && hasDiscrepancyLink.Value ? "AND Li.Link_list IS NOT NULL" : "")}
   {(hasDiscrepancyLink.HasValue && hasDiscrepancyLink.Value.Not() ? "AND Li.Link_list IS NULL" : "")}";
   }

   /// <summary>
   /// The text is split on commas, empty entries are dropped and each entry is trimmed. Each entry
   /// is then parsed as a long and written back in invariant culture, so " 5, ,12" becomes "5,12".
   /// A non-numeric entry makes long.Parse throw FormatException, and an out-of-range one throws
   /// OverflowException, before any SQL runs.
   /// </summary>
   private static string ToCodeList(string codes)
      => string.Join(",", codes
         .Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries)
         .Select(x => long.Parse(x, NumberStyles.Integer, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));

   #endregion

   #region BankDiscrepancyLink

   public async Task InsertDiscrepancyLinkAsync(Domain.Entities.Accounting.DocumentBankStatementLink entity)
   {
      // Unlike the other inserts, the next CodeLink is computed only when Code is exactly 0. Any
      // other value is inserted as given.
      string sql = $@"{(entity.Code == 0 ? "SET @Code = (SELECT ISNULL(MAX(CodeLink),0)+1 FROM Hs_LinkConfilict  WITH(NOLOCK))" : "")}
INSERT INTO Hs_LinkConfilict(
   Link_list,
   DateLinkM,
   CodeLink) 
VALUES (
   @BankStatementItemCode,
   @Date,
   @Code)";

      // The Output mapping copies the final @Code into entity.Code after the insert.
      await _connectionContext.ExecuteAsync(sql, new DynamicParameters(entity)
         .Output(entity, x => x.Code));
   }

   public async Task DeleteDiscrepancyLinkAsync(IEnumerable<long> linkCodes)
   {
      string sql = $"DELETE Hs_LinkConfilict WHERE CodeLink IN ({linkCodes.Join(",")})";

      await _connectionContext.ExecuteAsync(sql);
   }

   public async Task<bool> HasLinkDocumentAsync(long documentNumber, short fiscalYear)
   {
      // This counts links whose Link_Daftar is the Code of a TblDetail row with this document
      // number and fiscal year. Any count above zero means the document is linked.
      string sql = $@"SELECT COUNT(*) 
FROM Hs_LinkConfilict 
WHERE Link_Daftar IN (
   SELECT Code FROM TblDetail WHERE Sanad_No = {documentNumber} AND Salmali = {fiscalYear}
   )";
      return await _connectionContext.ExecuteScalarAsync<long>(sql) > 0;
   }

   #endregion

   #region GeneralFunctions

   public async Task<bool> HasItem(long code)
   {
      // This is true when at least one Hs_confilict_Riz row refers to the header.
      string sql = $"SELECT COUNT(*) FROM Hs_confilict_Riz WITH(NOLOCK) WHERE Confilictbank_ref = {code}";

      return await _connectionContext.ExecuteScalarAsync<long>(sql) > 0;
   }

   public async Task<ResultSet<CodeNameModel>> GetTemplateItemsAsync()
   {
      string sql = " SELECT Code, Name FROM Hs_ConfilictBank_Patern ";

      return await GetAllAsync<CodeNameModel>(sql);
   }

   public async Task InsertLogAsync(string description, string operationName, string keyValue)
   {
      // When LoginInfo is null the whole expression is null, so the log is written with user code
      // 0.
      int userCode = _tokenHelper.LoginInfo?.UserCode.ToInt() ?? 0;

      // The key column is named after BankStatement.Code, and the entity title is passed through
      // the translator.
      await InsertGeneralLogAsync(description,
         operationName,
         userCode,
         keyValue,
         nameof(Domain.Entities.Accounting.BankStatement.Code),
         _translate.GetValue("گردش بانکی"));
   }

   #endregion
}
