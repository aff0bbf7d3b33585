/*
 * Stores and reads accounting documents: headers in TblSanad or NoteSanad, lines in TblDetail or
 * NoteDetail, line settlements in Hs_ArtiklPassed and bank links in Hs_LinkConfilict. Every
 * statement is SQL text sent through the shared connection context with Dapper. Fiscal year,
 * branch and base decimal count are fixed from the login when the instance is built, and many
 * queries filter on that year and branch. Inserts write the header before its lines, deletes
 * remove lines before the header, and updates compare stored lines with the entity's lines. Reads
 * are built from a few shared SQL builders, such as GetHeaderSql and GetArticlesSql, and are run
 * directly or handed to the base class's list and footer helpers.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Dapper;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Accounting;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.Account;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.Article;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.Document;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.SubsidiaryAccount;
using RENNOTIA.Valtelix.Application.Enums.Accounting;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Domain.Entities.Accounting;
using RENNOTIA.Valtelix.Domain.Enums;
using RENNOTIA.Valtelix.Domain.ValueObjects;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.Accounting
{
    /// <summary>
    /// GetAllAsync, GetActionFooterAsync, InsertGeneralLogAsync and GetSystemName are not declared
    /// here and come from GenericRepository. _connectionContext is the context handed to the base
    /// constructor, so every statement in this class runs on that one connection context.
    /// </summary>
    internal sealed class DocumentRepository : GenericRepository, IDocumentRepository
    {
        /// <summary>
        /// The login is read at construction for year, branch and decimals. UpdateFinalStateAsync
        /// and InsertLogAsync read it again at call time for the user name and user code.
        /// </summary>
        private readonly ITokenHelper _tokenHelper;
        /// <summary>
        /// Turns the fixed labels that are written into query text as N'...' literals, and the log
        /// group name, into their display form.
        /// </summary>
        private readonly ITranslate _translate;
        /// <summary>
        /// Nullable branch code. The header and article builders filter whenever it has a value, so
        /// a branch of 0 restricts them to branch 0. The turnover queries and GetLiteListAsync
        /// filter only when ToLong() of it is above 0, so branch 0 leaves them unfiltered.
        /// </summary>
        private readonly long? _branchCode;
        /// <summary>
        /// Stored as short because SalMali is compared with short values throughout. Methods
        /// without a fiscalYear argument use this year.
        /// </summary>
        private readonly short _fiscalYear;
        /// <summary>
        /// Used as the ROUND precision of the currency rate in GetArticlesSql and
        /// GetAccountTurnoverByCurrencyAsync, so both report rates with the same number of
        /// decimals.
        /// </summary>
        private readonly int _baseDecimalCount;

        /// <summary>
        /// Branch, fiscal year and base decimal count are read once from the login, so every query
        /// of one instance uses the same year and branch.
        /// </summary>
        public DocumentRepository(IConnectionContext connectionContext, ITokenHelper tokenHelper, ITranslate translate) : base(connectionContext)
        {
            _tokenHelper = tokenHelper;
            _translate = translate;
            // Read once here. A branch change made later in the same login is not seen by this
            // instance.
            _branchCode = _tokenHelper.LoginInfo.BranchCode;
            // ToShort narrows the login year to the short type that the SalMali filters expect.
            _fiscalYear = _tokenHelper.LoginInfo.CurrentYear.ToShort();
            _baseDecimalCount = _tokenHelper.LoginInfo.BaseCurrencyDecimalCount;
        }

        /// <summary>
        /// Inserts the header first, then copies the document number and fiscal year onto each line
        /// before inserting it, so every line points at its header.
        /// </summary>
        public async Task InsertAsync(Document entity)
        {
            // The header goes in first. The line procedures below receive the document number
            // through each line, so the number on the entity must be final before this call.
            await InsertHeaderAsync(entity);
            foreach (var item in entity.Items)
            {
                // Copies the header's Number and FiscalYear onto the line. Without this the line
                // procedure would receive the line's own values, which may still be unset for a
                // new document.
                item.SetDocumentNumber(entity.Number, entity.FiscalYear);
                // Lines are inserted one at a time in the order of entity.Items, each through a
                // separate procedure call.
                await InsertItemAsync(item);
            }
        }

        /// <summary>
        /// A Code of 0 takes the next link code, MAX + 1, starting at 1, and writes it back to
        /// entity.Code through the output parameter. A nonzero Code is stored as given, so several
        /// lines can share one link code.
        /// </summary>
        public async Task InsertBankDiscrepancyLinkAsync(DocumentBankStatementLink entity)
        {
            // With Code 0 the first SQL line assigns @Code before the INSERT uses it. Example:
            // stored link codes 1 to 5 make the new row take 6, and an empty table gives 1. With a
            // nonzero Code the first line is empty and @Code keeps the caller's value.
            var sqlCommand = $"{(entity.Code == 0 ? "SET @Code = (SELECT ISNULL(MAX(CodeLink),0)+1 FROM Hs_LinkConfilict  WITH(NOLOCK))" : "")}{Environment.NewLine}" +
                             $"INSERT INTO Hs_LinkConfilict({Environment.NewLine}" +
                             $"   Link_Daftar,{Environment.NewLine}" +
                             $"   DateLinkM,{Environment.NewLine}" +
                             $"   CodeLink) {Environment.NewLine}" +
                             $"VALUES ({Environment.NewLine}" +
                             $"   @DocumentArticleCode,{Environment.NewLine}" +
                             $"   @Date,{Environment.NewLine}" +
                             $"   @Code)";
            // DynamicParameters(entity) exposes the entity's properties as parameters, and Output
            // marks @Code as input-output. After execution Dapper copies the final @Code value
            // back into entity.Code, so callers can reuse it for the next line of the same link.
            await _connectionContext.ExecuteAsync(sqlCommand, new DynamicParameters(entity).Output(entity, x => x.Code));
        }

        /// <summary>
        /// Writes the header first, then compares the stored lines with entity.Items. Only lines
        /// that differ are updated; stored lines missing from Items are deleted; lines with Code 0
        /// are inserted. Stored lines are read under entity.Number, so when the number changes, the
        /// lines must already carry the new number.
        /// </summary>
        public async Task UpdateAsync(Document entity, bool isNote = false)
        {
            // The header update moves Code from CurrentNumber to Number. The line statements that
            // follow therefore work with entity.Number.
            await UpdateHeaderAsync(entity, isNote);
            // When the document is renumbered, all stored lines are moved to the new number in one
            // statement before they are read. Otherwise the SELECT below, which reads by
            // entity.Number, would find no lines, and every existing line would count as deleted.
            if (entity.Number != entity.CurrentNumber)
                await _connectionContext.ExecuteAsync($"UPDATE {(isNote ? "NoteDetail" : "TblDetail")} SET Sanad_No = @Number WHERE Sanad_No = @CurrentNumber AND SalMali = @FiscalYear",
                                                      new { entity.Number, entity.CurrentNumber, entity.FiscalYear });

            // The aliases equal the ArticleDto property names, so Dapper maps each column. The
            // same thirteen fields are the ones compared below and written by UpdateItemAsync.
            var sqlCommand2 = $"SELECT {Environment.NewLine}" +
                              $"   Code,{Environment.NewLine}" +
                              $"   DetailAccountCode = Hasab_No,{Environment.NewLine}" +
                              $"   CostCenterAccountCode = MHazineh_No,{Environment.NewLine}" +
                              $"   ProjectAccountCode = Project_No,{Environment.NewLine}" +
                              $"   SubsidiaryAccountCode = Moain_No,{Environment.NewLine}" +
                              $"   Credit = Bastankar,{Environment.NewLine}" +
                              $"   Debit = Badahkar,{Environment.NewLine}" +
                              $"   Summary = Summery,{Environment.NewLine}" +
                              $"   TrackingCode = ChkNo,{Environment.NewLine}" +
                              $"   TrackingDate = ActiveDate,{Environment.NewLine}" +
                              $"   [Index] = Radif,{Environment.NewLine}" +
                              $"   CurrencyTypeCode = CodeArz,{Environment.NewLine}" +
                              $"   CurrencyDebit = DebitCurrency,{Environment.NewLine}" +
                              $"   CurrencyCredit = CreditCurrency{Environment.NewLine}" +
                              $"FROM {(isNote ? "NoteDetail" : "TblDetail")}{Environment.NewLine}" +
                              $"WHERE Sanad_No = {entity.Number}{Environment.NewLine}" +
                              $"   AND SalMali = {entity.FiscalYear}";

            // Dapper's QueryAsync buffers by default, so allItems is a materialized list. The
            // repeated FirstOrDefault and Except calls below re-read that list without querying
            // again.
            var allItems = await _connectionContext.QueryAsync<ArticleDto>(sqlCommand2);
            // Code above 0 means the line already exists and Code 0 means it is new. Both queries
            // are lazy and are evaluated as the loops run.
            var changedItems = entity.Items.Where(x => x.Code > 0);
            // New lines are collected here and inserted only after deletions, so a new line is
            // never compared with the stored ones.
            var newItems = entity.Items.Where(x => x.Code == 0);
            // A stored line whose code is absent from Items has been removed by the user.
            var deletedItems = allItems.Select(x => x.Code).Except(entity.Items.Select(x => x.Code));

            // Each existing line is looked up among the stored lines by Code, which costs one scan
            // of allItems per changed line.
            foreach (var item in changedItems)
            {
                // A changed item whose Code is not among the stored lines makes currentItem null
                // and is skipped.
                var currentItem = allItems.FirstOrDefault(x => x.Code == item.Code);
                // A line whose Code is not stored under this number and year is neither updated
                // nor inserted.
                if (currentItem == null)
                    continue;

                // Rewriting only lines that actually changed keeps untouched lines out of the
                // update log that UpdateItemAsync writes.
                if (!(currentItem.DetailAccountCode == item.DetailAccountCode &&
                      currentItem.CostCenterAccountCode == item.CostCenterAccountCode &&
                      currentItem.ProjectAccountCode == item.ProjectAccountCode &&
                      currentItem.SubsidiaryAccountCode == item.SubsidiaryAccountCode &&
                      currentItem.Credit == item.Credit &&
                      currentItem.Debit == item.Debit &&
                      currentItem.Summary == item.Summary &&
                      currentItem.TrackingCode == item.TrackingCode &&
                      currentItem.TrackingDate == item.TrackingDate &&
                      currentItem.Index == item.Index &&
                      currentItem.CurrencyTypeCode == item.CurrencyTypeCode &&
                      currentItem.CurrencyDebit == item.CurrencyDebit &&
                      currentItem.CurrencyCredit == item.CurrencyCredit))
                {
                    // UpdateItemAsync matches on Code, DocumentNumber and FiscalYear. Setting them
                    // here lets the WHERE clause find the line, which the renumbering statement
                    // above has already moved to entity.Number.
                    item.SetDocumentNumber(entity.Number, entity.FiscalYear);
                    // isNote is passed on, so note documents update NoteDetail and regular ones
                    // update TblDetail.
                    await UpdateItemAsync(item, isNote);
                }
            }

            // Deletes run before inserts, so removed and new lines are never present at the same
            // time.
            foreach (var itemCode in deletedItems)
            {
                // DeleteItemAsync also matches on the document number and year, so only lines of
                // this document are removed.
                await DeleteItemAsync(itemCode, entity.Number, entity.FiscalYear, isNote);
            }

            // Lines with Code 0 are inserted last, after the removed lines are gone.
            foreach (var item in newItems)
            {
                // New lines take the header's current number and year before the insert procedure
                // runs.
                item.SetDocumentNumber(entity.Number, entity.FiscalYear);
                await InsertItemAsync(item, isNote);
            }
        }

        /// <summary>
        /// Moves all lines of the given documents to one new number within the current fiscal year.
        /// </summary>
        public async Task UpdateNumbersAsync(long newNumber, IEnumerable<long> numbers)
        {
            // Only TblDetail is changed, so headers and note lines are left as they are. Example:
            // newNumber 10 with numbers 3 and 4 gives every line of documents 3 and 4 in this year
            // the document number 10.
            var sqlCommand = $"UPDATE TblDetail {Environment.NewLine}" +
                             $"SET Sanad_no = {newNumber} {Environment.NewLine}" +
                             $"WHERE Sanad_No IN ({numbers.Join(",")}) {Environment.NewLine}" +
                             $"   AND SalMali = {_fiscalYear} ";
            // Every value is an interpolated long, so the statement runs without parameters.
            await _connectionContext.ExecuteAsync(sqlCommand);
        }

        /// <summary>
        /// Sets the daily code of one header of the current fiscal year. The number is compared
        /// with TblSanad.Code. Lines and note headers are not touched.
        /// </summary>
        public async Task UpdateDailyCodeAsync(long dailyCode, long number)
        {
            // GetMaxDailyCodeAsync reads this column to compute the next daily code for a date.
            var sqlCommand = $"UPDATE TblSanad {Environment.NewLine}" +
                             $"SET DailyCode = {dailyCode} {Environment.NewLine}" +
                             $"WHERE Code = {number}{Environment.NewLine}" +
                             $"   AND SalMali = {_fiscalYear} ";
            await _connectionContext.ExecuteAsync(sqlCommand);
        }

        /// <summary>
        /// Sets or clears the certain flag for documents of the current fiscal year only.
        /// </summary>
        public async Task UpdateCertainStateAsync(bool isCertain, IEnumerable<long> numbers)
        {
            // Gatee gets the literal 1 or 0. GetHeaderSql treats Gatee 1 as certain, and every
            // other value, including 0, as temporary.
            var sqlCommand = $"UPDATE TblSanad {Environment.NewLine}" +
                             $"SET Gatee = {(isCertain ? "1" : "0")} {Environment.NewLine}" +
                             $"WHERE SalMali = {_fiscalYear}{Environment.NewLine}" +
                             $"   AND Code IN ({numbers.Join(",")}) ";
            // IsSanadUpdated is left as it is, so clearing the flag on a finalized document leaves
            // IsSanadUpdated at 1.
            await _connectionContext.ExecuteAsync(sqlCommand);
        }

        /// <summary>
        /// Marks documents finalized and records the current user as finalizer.
        /// </summary>
        public async Task UpdateFinalStateAsync(IEnumerable<long> numbers)
        {
            // Gatee is not set here. GetHeaderSql reports state 4 only when Gatee is also 1, so a
            // document finalized while Gatee is 0 still reads as temporary.
            var sqlCommand = $"UPDATE TblSanad {Environment.NewLine}" +
                             $"SET IsSanadUpdated = 1,{Environment.NewLine}" +
                             $"   TaiidKonandeh = @UserName{Environment.NewLine}" +
                             $"WHERE SalMali = {_fiscalYear}{Environment.NewLine}" +
                             $"   AND Code IN ({numbers.Join(",")}) ";
            // The user name is text, so it goes in as a parameter, while the year and numbers are
            // interpolated.
            await _connectionContext.ExecuteAsync(sqlCommand, new { UserName = _tokenHelper.LoginInfo.UserName });
        }

        /// <summary>
        /// Points the current-year headers in numbers at one reference document.
        /// UnLinkReferenceDocumentAsync clears the same column by reference code.
        /// </summary>
        public async Task UpdateReferenceDocumentCode(long referenceDocumentCode, IEnumerable<long> numbers)
        {
            // The reference code is written into the SQL as a number, so a reference code of 0 is
            // stored as 0 and not as NULL.
            var sqlCommand = $"UPDATE TblSanad {Environment.NewLine}" +
                             $"SET CodeSanadMarja = {referenceDocumentCode}{Environment.NewLine}" +
                             $"WHERE SalMali = {_fiscalYear}{Environment.NewLine}" +
                             $"   AND Code IN ({numbers.Join(",")})";
            // Only TblSanad is changed. Note headers keep their reference code.
            await _connectionContext.ExecuteAsync(sqlCommand);
        }

        /// <summary>
        /// Moves lines from one account combination to another within the current fiscal year. On
        /// the "to" side, -1 leaves a column unchanged and null sets it to NULL. On the "from"
        /// side, null matches only NULL, -1 matches any value and any other value matches exactly.
        /// Example: from detail -1 and to detail 7 moves every line of the subsidiary and sets
        /// their detail account to 7.
        /// </summary>
        public async Task UpdateAccountAsync(long fromSubsidiaryAccountCode, long toSubsidiaryAccountCode, long? fromDetailAccountCode, long? toDetailAccountCode, long? fromCostCenterAccountCode, long? toCostCenterAccountCode, long? fromProjectAccountCode, long? toProjectAccountCode)
        {
            // Moain_No is always set first, so each optional SET part begins with its own comma
            // and any subset of them forms valid SQL. Example: from subsidiary 100 to 200,
            // fromDetail null and toDetail -1 produce SET Moain_No = 200 WHERE Moain_No = 100 AND
            // Hasab_No IS NULL, leaving the detail column as it was.
            var sqlCommand =
                $"UPDATE TblDetail {Environment.NewLine}" +
                $"   SET Moain_No = {toSubsidiaryAccountCode}{Environment.NewLine}" +
                $"   {(toDetailAccountCode != -1 ? ",Hasab_No = " + toDetailAccountCode.NullIf("null") : "")}{Environment.NewLine}" +
                $"   {(toCostCenterAccountCode != -1 ? ",MHazineh_No = " + toCostCenterAccountCode.NullIf("null") : "")}{Environment.NewLine}" +
                $"   {(toProjectAccountCode != -1 ? ",Project_No = " + toProjectAccountCode.NullIf("null") : "")}{Environment.NewLine}" +
                $"WHERE SalMali = {_fiscalYear}{Environment.NewLine}" +
                $"   AND Moain_No = {fromSubsidiaryAccountCode}{Environment.NewLine}" +
                $"   {(!fromDetailAccountCode.HasValue ? "AND Hasab_No IS NULL" : "")}{Environment.NewLine}" +
                $"   {(fromDetailAccountCode.HasValue && fromDetailAccountCode != -1 ? $"AND Hasab_No = {fromDetailAccountCode}" : "")}{Environment.NewLine}" +
                $"   {(!fromCostCenterAccountCode.HasValue ? "AND MHazineh_No IS NULL" : "")}{Environment.NewLine}" +
                $"   {(fromCostCenterAccountCode.HasValue && fromCostCenterAccountCode != -1 ? $"AND MHazineh_No = {fromCostCenterAccountCode}" : "")}{Environment.NewLine}" +
                $"   {(!fromProjectAccountCode.HasValue ? "AND Project_No IS NULL" : "")}{Environment.NewLine}" +
                $"   {(fromProjectAccountCode.HasValue && fromProjectAccountCode != -1 ? $"AND Project_No = {fromProjectAccountCode}" : "")}";

            // The statement runs once and can change any number of lines across all documents of
            // the current year. No header totals are recomputed here.
            await _connectionContext.ExecuteAsync(sqlCommand);
        }

        /// <summary>
        /// Changes only the summary and tracking code of one line. The line is found by code and
        /// the current fiscal year, without checking which document holds it.
        /// </summary>
        public async Task UpdateArticleAsync(long articleCode, string summary, string trackingCode)
        {
            // The two text values are sent as parameters, while the code and year are interpolated
            // numbers.
            var sqlCommand = $"UPDATE TblDetail {Environment.NewLine}" +
                             $"SET {Environment.NewLine}" +
                             $"   Summery = @Summary ,{Environment.NewLine}" +
                             $"   ChkNo = @TrackingCode{Environment.NewLine}" +
                             $"WHERE Code = {articleCode} AND SalMali = {_fiscalYear}";

            // The anonymous object's property names match @Summary and @TrackingCode in the
            // statement.
            await _connectionContext.ExecuteAsync(sqlCommand,
                new { Summary = summary, TrackingCode = trackingCode });
        }

        /// <summary>
        /// Lines are deleted one by one before the header, so each line deletion is logged and no
        /// line is left without its header.
        /// </summary>
        public async Task DeleteAsync(long number, short fiscalYear)
        {
            // GetItemCodesAsync reads TblDetail only, and DeleteItemAsync is called with its
            // default isNote false, so this method removes regular documents and not notes.
            var itemCodes = await GetItemCodesAsync(number, fiscalYear);
            // Both a null and an empty result skip the loop, and the header is still deleted.
            if (itemCodes is not null && itemCodes.Any())
            {
                // Each line code goes through DeleteItemAsync, so each deletion is a separate
                // statement.
                foreach (var itemCode in itemCodes)
                {
                    // The number and year are passed again so that DeleteItemAsync's WHERE clause
                    // keeps the deletion inside this document.
                    await DeleteItemAsync(itemCode, number, fiscalYear);
                }
            }

            // Only TblSanad is targeted, which matches the line source above.
            var sqlCommandHeader = "DELETE TblSanad" + Environment.NewLine +
                                   "WHERE SalMali = @FiscalYear" + Environment.NewLine +
                                   "   AND Code = @CurrentNumber";

            // The parameter names CurrentNumber and FiscalYear must match @CurrentNumber and
            // @FiscalYear in the statement.
            await _connectionContext.Delete2Async<Document>(sqlCommandHeader, new { CurrentNumber = number, FiscalYear = fiscalYear });
        }

        /// <summary>
        /// Returns null when no header matches. GetHeaderSql also applies the login branch, so a
        /// document of another branch is not found here.
        /// </summary>
        public async Task<DocumentDto> GetHeaderAsync(short fiscalYear, long number, bool isNote)
        {
            // Number and year are passed to the builder, which puts them into both the totals
            // subquery and the outer WHERE.
            var sqlCommandHeader = GetHeaderSql(isNote, number, fiscalYear);
            // QueryFirstOrDefaultAsync gives the first row or null. At most one header is expected
            // for a number and year in one table.
            return await _connectionContext.QueryFirstOrDefaultAsync<DocumentDto>(sqlCommandHeader);
        }

        /// <summary>
        /// Returns the headers of the documents that own the given lines, one row per document.
        /// </summary>
        public async Task<IEnumerable<DocumentHeaderLiteDto>> GetHeaderLiteByItemAsync(IEnumerable<long> itemCodes)
        {

            // The WHERE clause keeps only the given lines before GROUP BY, so SumDebit and
            // SumCredit cover only those lines, not the whole document. Example: document 5 has a
            // 100 debit line A and a 100 credit line B, and only A is passed, so the result is
            // SumDebit 100 and SumCredit 0. The CASE has no 'amval' branch, so such documents get
            // IssuerSystem 0 here but 7 in GetHeaderSql.
            var sqlCommand = "SELECT" + Environment.NewLine +
                             "   Number = Sn.Code," + Environment.NewLine +
                             "   FiscalYear = Sn.SalMali," + Environment.NewLine +
                             "   Date = Doc_DateM," + Environment.NewLine +
                             "   Type = CodeSanadType," + Environment.NewLine +
                             "   IssuerSystem = " + Environment.NewLine +
                             "       CASE " + Environment.NewLine +
                             "           WHEN LOWER(SystemSanad) = 'hesab' THEN 1" + Environment.NewLine +
                             "           WHEN LOWER(SystemSanad) = 'trs' THEN 2" + Environment.NewLine +
                             "           WHEN LOWER(SystemSanad) = 'hogug' THEN 4" + Environment.NewLine +
                             "           WHEN LOWER(SystemSanad) = 'anbar' THEN 3" + Environment.NewLine +
                             "           WHEN LOWER(SystemSanad) = 'sale' THEN 5" + Environment.NewLine +
                             "           WHEN LOWER(SystemSanad) = 'tolid' THEN 6" + Environment.NewLine +
                             "           ELSE 0" + Environment.NewLine +
                             "       END," + Environment.NewLine +
                             "   IsCertained = ISNULL(Sn.Gatee,0)," + Environment.NewLine +
                             "   SumDebit = SUM(Badahkar)," + Environment.NewLine +
                             "   SumCredit = SUM(Bastankar) " + Environment.NewLine +
                             "FROM TblDetail Dt " + Environment.NewLine +
                             "INNER JOIN TblSanad Sn ON Sn.Code = Dt.Sanad_No AND Sn.SalMali = Dt.SalMali " + Environment.NewLine +
                             "WHERE Dt.Code IN (" + itemCodes.Join(",") + ")" + Environment.NewLine +
                             "GROUP BY Sn.Code,Sn.SalMali,Doc_DateM,SystemSanad,Sn.Gatee,CodeSanadType";

            // Grouping by header columns gives one row per document, even when several of the
            // given lines belong to it.
            return await _connectionContext.QueryAsync<DocumentHeaderLiteDto>(sqlCommand);
        }

        /// <summary>
        /// Next document number for the year: MAX + 1, or 1 when the year has none.
        /// </summary>
        public async Task<long> GetMaxNumberAsync(bool isNote)
        {
            // The table depends on isNote, so regular documents and notes are numbered separately.
            // Example: a largest regular number of 41 returns 42.
            var sqlCommand = $"SELECT ISNULL(MAX(Code),0)+1 {Environment.NewLine}" +
                             $"FROM {(isNote ? "NoteSanad" : "Tblsanad ")} WITH(NOLOCK){Environment.NewLine}" +
                             $"WHERE SalMali = {_fiscalYear}";
            // The scalar is the proposed next number. Nothing is reserved, and CheckUniqueNumber
            // is a separate check.
            return await _connectionContext.ExecuteScalarAsync<long>(sqlCommand);
        }

        /// <summary>
        /// Proposes the next reference code (AtfCode) for the current year, MAX + 1 or 1 when the
        /// year has none. Regular documents and notes are counted separately, as in
        /// GetMaxNumberAsync.
        /// </summary>
        public async Task<long> GetMaxReferenceCodeAsync(bool isNote)
        {
            // The statement is the same as in GetMaxNumberAsync except for the column read.
            var sqlCommand = $"SELECT ISNULL(MAX(AtfCode),0)+1 {Environment.NewLine}" +
                             $"FROM {(isNote ? "NoteSanad" : "Tblsanad ")} WITH(NOLOCK){Environment.NewLine}" +
                             $"WHERE SalMali = {_fiscalYear}";
            // The result is not stored anywhere. The caller sets it on the document before the
            // insert or update.
            return await _connectionContext.ExecuteScalarAsync<long>(sqlCommand);
        }

        /// <summary>
        /// The daily code restarts each calendar day: one more than the largest code already issued
        /// for that date in the year.
        /// </summary>
        public async Task<long> GetMaxDailyCodeAsync(bool isNote, DateTime date)
        {
            // CAST to date drops the time, so every document on that calendar date counts,
            // whatever its time. Example: daily codes 1 to 3 already on that date give 4, and a
            // date with no documents gives 1.
            var sqlCommand = $"SELECT ISNULL(MAX(Dailycode),0) + 1  {Environment.NewLine}" +
                             $"FROM {(isNote ? "NoteSanad" : "Tblsanad ")} WITH(NOLOCK){Environment.NewLine}" +
                             $"WHERE SalMali = {_fiscalYear} {Environment.NewLine}" +
                             $"   AND CAST(Doc_DateM AS date) = @Date";
            // The date is sent as a parameter. SQL Server compares it with the cast date column.
            return await _connectionContext.ExecuteScalarAsync<long>(sqlCommand, new { Date = date });
        }

        /// <summary>
        /// Each bound is applied only when it is given. With no arguments, documents of every
        /// fiscal year are counted.
        /// </summary>
        public async Task<long> GetCountAsync(DateTime? fromDate = null, DateTime? toDate = null, short? fiscalYear = null)
        {
            // WHERE 1=1 lets each optional condition start with AND. The fiscal year is
            // interpolated, and the two dates are passed as parameters.
            var sqlCommand = $"SELECT COUNT(*) {Environment.NewLine}" +
                             $"FROM TblSanad WITH(NOLOCK){Environment.NewLine}" +
                             $"WHERE 1=1" + Environment.NewLine +
                             $"   {(fromDate.HasValue ? "AND Doc_DateM >= @FromDate" : "")}" + Environment.NewLine +
                             $"   {(toDate.HasValue ? "AND Doc_DateM <= @ToDate" : "")}" + Environment.NewLine +
                             $"   {(fiscalYear.HasValue ? $"AND SalMali={fiscalYear}" : "")} ";
            // Both date parameters are always sent. A parameter that the text does not use has no
            // effect.
            return await _connectionContext.ExecuteScalarAsync<long>(sqlCommand, new { FromDate = fromDate, ToDate = toDate });
        }

        /// <summary>
        /// Every filter is optional. A null account and null arguments count every line in the
        /// table.
        /// </summary>
        public async Task<long> GetArticleCountAsync(Account account = null, short? fiscalYear = null, long? number = null)
        {
            // account?.X.HasValue == true is false for a null account, so each account filter is
            // skipped. Example: an account with only SubsidiaryCode 10 counts lines of subsidiary
            // 10 in every fiscal year.
            var sqlCommand = $"SELECT Count(*) {Environment.NewLine}" +
                             $"FROM TblDetail WITH(NOLOCK){Environment.NewLine}" +
                             $"WHERE 1=1{Environment.NewLine}" +
                             $"   {(account?.SubsidiaryCode.HasValue == true ? $"AND Moain_No = {account.SubsidiaryCode}" : "")}{Environment.NewLine}" +
                             $"   {(account?.DetailCode.HasValue == true ? $"AND Hasab_No ={account.DetailCode}" : "")}{Environment.NewLine}" +
                             $"   {(account?.CostCenterCode.HasValue == true ? $"AND MHazineh_No ={account.CostCenterCode}" : "")}{Environment.NewLine}" +
                             $"   {(account?.ProjectCode.HasValue == true ? $"AND Project_No ={account.ProjectCode}" : "")}{Environment.NewLine}" +
                             $"   {(fiscalYear.HasValue ? $"AND SalMali={fiscalYear}" : "")}{Environment.NewLine}" +
                             $"   {(number.HasValue ? $"AND Sanad_No = {number}" : "")}";
            // Only TblDetail is counted, so note lines are excluded whatever the filters are.
            return await _connectionContext.ExecuteScalarAsync<long>(sqlCommand);
        }

        /// <summary>
        /// Counts lines of the account that sit in a certain (Gatee 1) or finalized document in the
        /// current year. Unset detail, cost-center or project codes match any value.
        /// </summary>
        public async Task<long> GetCertainedArticleCountAsync(Account account)
        {
            // The header is LEFT JOINed, but the WHERE clause tests header columns, so a line with
            // no header gives NULL Gatee and IsSanadUpdated and is never counted. The subsidiary
            // condition is always written, so SubsidiaryCode must be set.
            var sqlCommand = $"SELECT COUNT(*){Environment.NewLine}" +
                             $"FROM TblDetail Dt WITH(NOLOCK){Environment.NewLine}" +
                             $"LEFT JOIN TblSanad Sn WITH(NOLOCK) ON Sn.Code = Dt.Sanad_No AND Sn.SalMali = Dt.SalMali  {Environment.NewLine}" +
                             $"WHERE (ISNULL(IsSanadUpdated,0) > 0 OR Gatee = 1) {Environment.NewLine}" +
                             $"   AND Dt.SalMali = {_fiscalYear}{Environment.NewLine}" +
                             $"   AND Moain_No = {account.SubsidiaryCode}{Environment.NewLine}" +
                             $"   {(account.DetailCode.HasValue ? $"AND Hasab_No = {account.DetailCode}" : "")}{Environment.NewLine}" +
                             $"   {(account.CostCenterCode.HasValue ? $"AND MHazineh_No = {account.CostCenterCode}" : "")}{Environment.NewLine}" +
                             $"   {(account.ProjectCode.HasValue ? $"AND Project_No = {account.ProjectCode}" : "")}";
            // Returns the raw count. Callers compare it with zero.
            return await _connectionContext.ExecuteScalarAsync<long>(sqlCommand);
        }

        /// <summary>
        /// Counts note headers of the current fiscal year. Unlike GetCountAsync, the year cannot be
        /// widened here.
        /// </summary>
        public async Task<long> GetNoteCountAsync(DateTime? fromDate = null, DateTime? toDate = null)
        {
            // The date bounds compare Doc_DateM with its time. A note on toDate's day but later
            // than toDate's time is excluded.
            var sqlCommand = $"SELECT COUNT(*) {Environment.NewLine}" +
                             $"FROM NoteSanad WITH(NOLOCK){Environment.NewLine}" +
                             $"WHERE SalMali={_fiscalYear}" + Environment.NewLine +
                             $"   {(fromDate.HasValue ? "AND Doc_DateM >= @FromDate" : "")}" + Environment.NewLine +
                             $"   {(toDate.HasValue ? "AND Doc_DateM <= @ToDate" : "")}";
            // Both date parameters are sent even when the text does not use them.
            return await _connectionContext.ExecuteScalarAsync<long>(sqlCommand, new { FromDate = fromDate, ToDate = toDate });
        }

        /// <summary>
        /// The balance is debit minus credit, so a positive result is a debit balance. Filtering on
        /// the subsidiary account happens only when its code is above 0.
        /// </summary>
        public async Task<decimal> GetAccountBalanceAsync(Account account, DateTime? toDate = null)
        {
            // SubsidiaryCode > 0 is a lifted comparison, so a null SubsidiaryCode also skips the
            // filter. Example: debits of 500 and credits of 800 give -300, a credit balance of
            // 300. The date bound is inclusive and ignores the time of day. It reads the view
            // V_Hs_Artikl and not TblDetail.
            var sqlCommand = $"SELECT SUM(Ar.Badahkar) - SUM(Ar.Bastankar) {Environment.NewLine}" +
                             $"FROM V_Hs_Artikl  Ar WITH(NOLOCK){Environment.NewLine}" +
                             $"WHERE SalMali = {_fiscalYear}{Environment.NewLine}" +
                             $"   {(account.SubsidiaryCode > 0 ? $"AND Moain_No = {account.SubsidiaryCode}" : "")} {Environment.NewLine}" +
                             $"   {(account.DetailCode.HasValue ? $"AND Hasab_No={account.DetailCode}" : "")}{Environment.NewLine}" +
                             $"   {(account.CostCenterCode.HasValue ? $"AND Mhazineh_No={account.CostCenterCode}" : "")}{Environment.NewLine}" +
                             $"   {(account.ProjectCode.HasValue ? $"AND Project_No={account.ProjectCode}" : "")}{Environment.NewLine}" +
                             $"   {(toDate.HasValue ? "AND CAST(Doc_dateM as date) <= " + toDate.GetSystemDateToSql() : "")}";
            // ExecuteScalarAsync reads the single difference the SELECT produces.
            return await _connectionContext.ExecuteScalarAsync<decimal>(sqlCommand);
        }

        /// <summary>
        /// Lists turnover per account combination, with paging, filtering and sorting left to the
        /// base class.
        /// </summary>
        public async Task<ResultSet<AccountTurnoverDto>> GetAccountTurnoverAsync(short? fiscalYear,
                                                                                  long? subsidiaryAccountCode = null, DateTime? fromDate = null, DateTime? toDate = null,
                                                                                  long? fromNumber = null, long? toNumber = null, bool? hasTurnover = null,
                                                                                  string filter = null, string sort = null, int pageNo = 0)
        {
            // Built by the same method as the footer query, so the list and its totals use
            // identical filters.
            var sqlCommand = GetAccountTurnoverSql(fiscalYear, subsidiaryAccountCode, fromDate, toDate, fromNumber, toNumber, hasTurnover);
            // filter, pageNo and sort are applied by the base class on top of the built SQL.
            return await base.GetAllAsync<AccountTurnoverDto>(sqlCommand, filter, pageNo, sort);
        }

        /// <summary>
        /// Computes the footer named by actionFooter over the same turnover SQL the list uses. Here
        /// fiscalYear is not nullable, so the footer always covers one year.
        /// </summary>
        public async Task<AccountTurnoverActionDto> GetAccountTurnoverActionAsync(string actionFooter, short fiscalYear, long? subsidiaryAccountCode = null, DateTime? fromDate = null, DateTime? toDate = null, long? fromNumber = null, long? toNumber = null, bool? hasTurnover = null, string filter = null)
        {
            // Same arguments as GetAccountTurnoverAsync, apart from paging and sorting, which a
            // footer does not use.
            var sqlCommand = GetAccountTurnoverSql(fiscalYear, subsidiaryAccountCode, fromDate, toDate, fromNumber, toNumber, hasTurnover);
            // The filter text must be the one the list used, or the footer covers other rows.
            return await GetActionFooterAsync<AccountTurnoverActionDto>(actionFooter, sqlCommand, filter);
        }

        /// <summary>
        /// Turnover and balance per account combination and currency for the current year. Example:
        /// debit 700 and credit 300 give DebitBalance 400 and CreditBalance 0.
        /// </summary>
        public async Task<ResultSet<AccountTurnoverByCurrencyDto>> GetAccountTurnoverByCurrencyAsync(bool? profitLossEffectable, bool? hasBalance = null)
        {
            // Rate is combined base balance over combined currency balance, rounded to the base
            // decimal count, and 1 when the currency balance is zero.
            var sqlCommand = $"SELECT {Environment.NewLine}" +
                             $"   GroupAccountName = Gr.Name,{Environment.NewLine}" +
                             $"   GroupAccountCode = Gr.Code,{Environment.NewLine}" +
                             $"   LedgerAccountName = KO.Name,{Environment.NewLine}" +
                             $"   LedgerAccountCode = MO.CodeKol,{Environment.NewLine}" +
                             $"   SubsidiaryAccountName = MO.Name,{Environment.NewLine}" +
                             $"   SubsidiaryAccountCode = T.Moain_No,{Environment.NewLine}" +
                             $"   DetailAccountName = TF4.Name,{Environment.NewLine}" +
                             $"   DetailAccountCode = T.Hasab_No,{Environment.NewLine}" +
                             $"   DetailAccountId = TF4.id,{Environment.NewLine}" +
                             $"   ProjectAccountName = TF5.Name,{Environment.NewLine}" +
                             $"   ProjectAccountCode = T.Project_No,{Environment.NewLine}" +
                             $"   ProjectAccountId = TF5.id,{Environment.NewLine}" +
                             $"   CostCenterAccountName = TF6.Name,{Environment.NewLine}" +
                             $"   CostCenterAccountCode = T.Mhazineh_NO,{Environment.NewLine}" +
                             $"   CostCenterAccountId = TF6.id,{Environment.NewLine}" +
                             $"   DebitBalance,{Environment.NewLine}" +
                             $"   CreditBalance,{Environment.NewLine}" +
                             $"   DebitTurnover,{Environment.NewLine}" +
                             $"   CreditTurnover,{Environment.NewLine}" +
                             $"   CurrencyDebitBalance,{Environment.NewLine}" +
                             $"   CurrencyCreditBalance,{Environment.NewLine}" +
                             $"   CurrencyDebitTurnover,{Environment.NewLine}" +
                             $"   CurrencyCreditTurnover,{Environment.NewLine}" +
                             $"   CurrencyTypeName = Az.Name,{Environment.NewLine}" +
                             $"   CurrencyTypeDecimalCount = AZ.DecimalCount,{Environment.NewLine}" +
                             $"   CurrencyTypeCode = T.CodeArz,{Environment.NewLine}" +
                             $"   CurrencyRate = {Environment.NewLine}" +
                             $"       CASE {Environment.NewLine}" +
                             $"           WHEN (CurrencyDebitBalance + CurrencyCreditBalance) = 0 THEN 1 {Environment.NewLine}" +
                             $"           ELSE ROUND((DebitBalance + CreditBalance)/(CurrencyDebitBalance + CurrencyCreditBalance),{_baseDecimalCount}){Environment.NewLine}" +
                             $"       END{Environment.NewLine}" +
                             $"FROM ({Environment.NewLine}" +
                             $"   SELECT {Environment.NewLine}" +
                             $"       Year = SN.SalMali,{Environment.NewLine}" +
                             $"       Moain_No,{Environment.NewLine}" +
                             $"       Hasab_No,{Environment.NewLine}" +
                             $"       Project_No,{Environment.NewLine}" +
                             $"       Mhazineh_NO,{Environment.NewLine}" +
                             $"       CodeArz,{Environment.NewLine}" +
                             $"       DebitTurnover = SUM(Badahkar),{Environment.NewLine}" +
                             $"       CreditTurnover = SUM(Bastankar),{Environment.NewLine}" +
                             $"       DebitBalance = CASE WHEN SUM(Badahkar)-SUM(Bastankar) > 0 THEN SUM(Badahkar)-SUM(Bastankar) ELSE 0 END,{Environment.NewLine}" +
                             $"       CreditBalance = CASE WHEN SUM(Badahkar)-SUM(Bastankar) < 0  THEN SUM(Bastankar)-SUM(Badahkar) ELSE 0 END,{Environment.NewLine}" +
                             $"       CurrencyDebitBalance = CASE WHEN SUM(DT.DebitCurrency )-SUM(DT.CreditCurrency) > 0 THEN SUM(DT.DebitCurrency)-SUM(DT.CreditCurrency) ELSE 0 END,{Environment.NewLine}" +
                             $"       CurrencyCreditBalance = CASE WHEN SUM(DT.DebitCurrency)-SUM(DT.CreditCurrency) < 0 THEN SUM(DT.CreditCurrency)-SUM(DT.DebitCurrency) ELSE 0 END, {Environment.NewLine}" +
                             $"       CurrencyDebitTurnover = SUM(DT.DebitCurrency),{Environment.NewLine}" +
                             $"       CurrencyCreditTurnover = SUM(DT.CreditCurrency){Environment.NewLine}" +
                             $"   FROM TblDetail DT WITH(NOLOCK){Environment.NewLine}" +
                             $"   INNER JOIN TblSanad SN WITH(NOLOCK) ON SN.Code = DT.Sanad_no AND SN.Salmali = DT.Salmali {Environment.NewLine}" +
                             $"   INNER JOIN Tblmoain MO WITH(NOLOCK) ON MO.Code = DT.Moain_No {Environment.NewLine}" +
                             $"   INNER JOIN Tblkol KO WITH(NOLOCK) ON KO.Code = MO.CodeKol {Environment.NewLine}" +
                             $"   WHERE 1=1{Environment.NewLine}" +
                             $"       AND SN.SalMali = {_fiscalYear}{Environment.NewLine}" +
                             $"       {(profitLossEffectable.HasValue && profitLossEffectable.ToBool() ? "AND KO.State IN (1,2) " : "")}{Environment.NewLine}" +
                             $"       {(profitLossEffectable.HasValue && !profitLossEffectable.ToBool() ? "AND KO.State IN (0) " : "")}{Environment.NewLine}" +
                             $"       {(_branchCode.ToLong() > 0 ? $"AND SN.CodeOwnerShobeh = {_branchCode}" : "")}{Environment.NewLine}" +
                             $"   GROUP BY SN.SalMali,CodeKol,Moain_No,Hasab_No,Project_No,Mhazineh_NO,CodeArz{Environment.NewLine}" +
                             $"   {(hasBalance.ToBool() ? "HAVING SUM(Bastankar) <> SUM(Badahkar) " : "")}{Environment.NewLine}" +
                             $"   ){Environment.NewLine}" +
                             $"T {Environment.NewLine}" +
                             $"INNER JOIN Tblmoain MO ON MO.Code = T.Moain_No {Environment.NewLine}" +
                             $"INNER JOIN Tblkol KO ON KO.Code = MO.CodeKol {Environment.NewLine}" +
                             $"INNER JOIN Hesab_Groups GR ON GR.Code = KO.Code_Group {Environment.NewLine}" +
                             $"INNER JOIN HS_Arzha AZ ON AZ.Code = T.CodeArz{Environment.NewLine}" +
                             $"LEFT JOIN Tbltafzili TF4 ON TF4.Code = T.Hasab_No {Environment.NewLine}" +
                             $"LEFT JOIN Tbltafzili TF5 ON TF5.Code = T.Project_No {Environment.NewLine}" +
                             $"LEFT JOIN Tbltafzili TF6 ON TF6.Code = T.Mhazineh_NO ";
            // The inner query groups by CodeArz too, so an account with lines in two currencies
            // gives two rows. Rate example: DebitBalance 4000 and CurrencyDebitBalance 100 give
            // 40. hasBalance true drops groups whose debits equal their credits, and a null
            // profitLossEffectable adds no KO.State filter. The query is passed without filter,
            // sort or page arguments.
            return await base.GetAllAsync<AccountTurnoverByCurrencyDto>(sqlCommand);
        }

        /// <summary>
        /// hasReferenceDocument defaults to false, so by default only documents without a reference
        /// document are listed. Pass null to list both.
        /// </summary>
        public async Task<IEnumerable<DocumentHeaderLiteDto>> GetLiteListAsync(IEnumerable<long> numbers = null, bool? hasReferenceDocument = false, bool? isFinalized = null, DateTime? toDate = null)
        {
            // Month is the first seven characters of the value returned by dbo.GN_FN_FarsiDate.
            // isFinalized false requires IsSanadUpdated = 0, so headers with NULL there are left
            // out. The toDate bound compares Doc_dateM without CAST, unlike most article filters.
            var sqlCommand = $"SELECT {Environment.NewLine}" +
                             $"   Number = Code,{Environment.NewLine}" +
                             $"   Date = Doc_DateM,{Environment.NewLine}" +
                             $"   Type = CodeSanadType,{Environment.NewLine}" +
                             $"   Month = LEFT(dbo.GN_FN_FarsiDate(Doc_DateM),7),{Environment.NewLine}" +
                             $"   IsCertained = Gatee{Environment.NewLine}" +
                             $"FROM TblSanad With(nolock) " + Environment.NewLine +
                             $"WHERE SalMali = { _fiscalYear}" + Environment.NewLine +
                             $"   {(numbers != null ? "AND Code IN (" + numbers.Join(",") + ")" : "")}" + Environment.NewLine +
                             $"   {(hasReferenceDocument.HasValue && hasReferenceDocument.Value ? $"AND CodeSanadMarja IS NOT NULL" : "")}" + Environment.NewLine +
                             $"   {(hasReferenceDocument.HasValue && !hasReferenceDocument.Value ? $"AND CodeSanadMarja IS NULL" : "")}" + Environment.NewLine +
                             $"   {(isFinalized.HasValue && isFinalized.Value ? $"AND IsSanadUpdated = 1" : "")}" + Environment.NewLine +
                             $"   {(isFinalized.HasValue && !isFinalized.Value ? $"AND IsSanadUpdated = 0" : "")}" + Environment.NewLine +
                             $"   {(toDate.HasValue ? "AND Doc_dateM <= " + toDate.GetSystemDateToSql() : "")}" + Environment.NewLine +
                             $"   {(_branchCode.ToLong() > 0 ? $"AND CodeOwnerShobeh = {_branchCode}" : "")}";
            // The result is not paged and holds every matching header of the current year.
            return await _connectionContext.QueryAsync<DocumentHeaderLiteDto>(sqlCommand);
        }

        /// <summary>
        /// Lists regular and note headers of the current year together, with paging, sorting and an
        /// optional field list passed to the base class.
        /// </summary>
        public async Task<ResultSet<DocumentHeaderDto>> GetAllAsync(DateTime? fromDate, DateTime? toDate, long? fromNumber, long? toNumber, DocumentState? state,
                                                                    bool? hasReferenceDocument = null, string selectionCriteria = null,
                                                                    string filter = null, string sort = null, int pageNo = 0, string fields = null,
                                                                    AccDocumentType? type = null, bool? isNote = null, SystemModule? issuerSystem = null)
        {
            // The SQL is shared with GetAllActionAsync, so list and footer apply the same filters.
            var sqlCommand = GetAllSql(fromDate, toDate, fromNumber, toNumber, state, hasReferenceDocument, selectionCriteria, type, isNote, issuerSystem);
            // fields is passed on to the base class together with filter, page number and sort.
            return await base.GetAllAsync<DocumentHeaderDto>(sqlCommand, filter, pageNo, sort, fields);
        }

        /// <summary>
        /// Footer counterpart of GetAllAsync. It uses the same filter arguments, without paging,
        /// sorting or fields.
        /// </summary>
        public async Task<DocumentActionDto> GetAllActionAsync(string actionFooter, DateTime? fromDate, DateTime? toDate, long? fromNumber, long? toNumber, DocumentState? state, bool? hasReferenceDocument = null, string selectionCriteria = null, string filter = null, AccDocumentType? type = null, bool? isNote = null, SystemModule? issuerSystem = null)
        {
            // The call is the same as in GetAllAsync, so a new filter must be added to both.
            var sqlCommand = GetAllSql(fromDate, toDate, fromNumber, toNumber, state, hasReferenceDocument, selectionCriteria, type, isNote, issuerSystem);
            // actionFooter names the footer the base class computes over this SQL.
            return await GetActionFooterAsync<DocumentActionDto>(actionFooter, sqlCommand, filter);
        }

        /// <summary>
        /// Lists article lines under many optional filters. It can also fold them into a grouped
        /// book and put a carried-forward balance row first.
        /// </summary>
        public async Task<ResultSet<ArticleDto>> GetArticlesAsync(short? fromFiscalYear, short? toFiscalYear,
                                                                  IEnumerable<AccDocumentType> types = null, IEnumerable<long> subsidiaryAccountCodes = null,
                                                                  SystemModule? subSystem = null, long? fromNumber = null, long? toNumber = null,
                                                                  DateTime? fromDate = null, DateTime? toDate = null, long? groupAccountCode = null,
                                                                  long? ledgerAccountCode = null, long? detailAccountCode = null, long? costCenterAccountCode = null,
                                                                  long? projectAccountCode = null, long? referenceDocumentCode = null, bool? hasReferenceDocument = null,
                                                                  long? currencyTypeCode = null, bool? isFinalized = null, bool? hasBankDiscrepancyLink = null,
                                                                  bool? loadPreviousBalance = null, bool? isSettled = null, string selectionCriteria = null,
                                                                  string states = null, int? groupedCommercialBook = null,
                                                                  string filter = null, string sort = null, int pageNo = 0)
        {
            // The single subsidiaryAccountCode argument is passed as null, and only the
            // subsidiaryAccountCodes list filters by subsidiary. groupedCommercialBook switches
            // ReferenceDocumentNumber between AutoCode and Mj.CodeSanad inside GetArticlesSql.
            var sqlCommand = GetArticlesSql(fromFiscalYear, toFiscalYear, fromDate, toDate, types, subsidiaryAccountCodes, subSystem, false, fromNumber, toNumber,
                                            groupAccountCode, ledgerAccountCode, null, detailAccountCode, costCenterAccountCode, projectAccountCode,
                                            referenceDocumentCode, currencyTypeCode, hasReferenceDocument, isFinalized, hasBankDiscrepancyLink, isSettled, null, selectionCriteria, states, groupedCommercialBook);

            // Type 3 collapses the book into one row per subsidiary account and reference
            // document, and type 2 into one row per ledger account and reference document. Debit
            // and credit lines stay in separate rows because the grouping includes whether Debit >
            // 0.
            if (groupedCommercialBook == 3)
            {
                // TOP lets the ORDER BY stay valid once GetAllAsync wraps this text as a derived
                // table. SQL Server rejects ORDER BY in a subquery without TOP.
                sqlCommand = " Select Top 99999999 SubsidiaryAccountCode,ReferenceDocumentCode,ReferenceDocumentNumber,SubsidiaryAccountName,LedgerAccountCode,LedgerAccountName,\r\n" +
                                    "                                    DocumentDate=(Select Doc_datem from Hs_sanadMarja where code=ReferenceDocumentCode),\r\n" +
                                    "                                    DocumentNumber=ReferenceDocumentCode, Code=ReferenceDocumentCode,Summary=N'به شرح دفتر', \r\n" +
                                    "                                    Debit=Sum(Debit), Credit=Sum(Credit)\r\n" +
                                    $"                             From ({sqlCommand})T \r\n" +
                                    "                             Group By SubsidiaryAccountCode,ReferenceDocumentCode,ReferenceDocumentNumber,SubsidiaryAccountName,LedgerAccountCode,LedgerAccountName,ReferenceDocumentCode,Case When Debit>0 then 1 end \r\n" +
                                    "                             Order By  ReferenceDocumentNumber, Case When Debit>0 then 1 end desc ";

            }
            else if (groupedCommercialBook == 2)
            {
                // Same fold as type 3 without the subsidiary columns, so each reference document
                // gives at most one debit row and one credit row per ledger account. Example:
                // three debit lines of 100, 200 and 50 under one ledger and one reference give one
                // row with Debit 350.
                sqlCommand = " Select Top 99999999 ReferenceDocumentCode,ReferenceDocumentNumber,LedgerAccountCode,LedgerAccountName,DocumentDate=(Select Doc_datem from Hs_sanadMarja where code=ReferenceDocumentCode),\r\n" +
                                    "                                    DocumentNumber=ReferenceDocumentCode, Code=ReferenceDocumentCode,Summary=N'به شرح دفتر', \r\n" +
                                    "                                    Debit=Sum(Debit), Credit=Sum(Credit)\r\n" +
                                    $"                             From ({sqlCommand})T \r\n" +
                                    "                             Group By ReferenceDocumentCode,ReferenceDocumentNumber,LedgerAccountCode,LedgerAccountName,ReferenceDocumentCode,Case When Debit>0 then 1 end \r\n" +
                                    "                             Order By  ReferenceDocumentNumber,Case When Debit>0 then 1 end desc";
            }

            // Prepends one "balance brought forward" row to the page. UNION ALL pairs columns by
            // position, so GetPreviousBalanceSql must list exactly the columns GetArticlesSql
            // returns, in the same order. That includes the trailing SettledAmount and
            // RemainedAmount.
            if (loadPreviousBalance.ToBool())
            {
                // The balance covers documents dated before fromDate and uses the same filters as
                // the main query, except isSettled, debit or credit side, and selection. The
                // fromDate argument decides where this row ends.
                var previousBalanceCommand = GetPreviousBalanceSql(fromFiscalYear, toFiscalYear, fromDate,
                                                                   types, subsidiaryAccountCodes, subSystem, fromNumber, toNumber, groupAccountCode,
                                                                   ledgerAccountCode, null, detailAccountCode, costCenterAccountCode, projectAccountCode,
                                                                   referenceDocumentCode, currencyTypeCode, hasReferenceDocument, isFinalized, hasBankDiscrepancyLink, null, null, null, states);

                // The balance query is wrapped as derived table T and placed before the listing.
                // When grouping is active, the second half is the grouped text, so the balance row
                // comes before grouped rows.
                sqlCommand = $"SELECT *{Environment.NewLine}" +
                             $"FROM ({Environment.NewLine}" +
                             $"   {previousBalanceCommand}   {Environment.NewLine}" +
                             $") T{Environment.NewLine}" +
                             $"UNION ALL{Environment.NewLine}" +
                             sqlCommand;
            }

            // Filter, page and sort are applied by the base class to the whole union, so the
            // balance row is filtered and sorted with the others.
            return await base.GetAllAsync<ArticleDto>(sqlCommand, filter, pageNo, sort);
        }

        /// <summary>
        /// Footer counterpart of GetArticlesAsync. It has no grouped book and no balance row, so
        /// its totals come from the plain lines.
        /// </summary>
        public async Task<ArticleActionDto> GetArticlesActionAsync(string actionFooter, short? fromFiscalYear, short? toFiscalYear, IEnumerable<AccDocumentType> types = null, IEnumerable<long> subsidiaryAccountCodes = null, SystemModule? subSystem = null, long? fromNumber = null, long? toNumber = null, DateTime? fromDate = null, DateTime? toDate = null, long? groupAccountCode = null, long? ledgerAccountCode = null, long? detailAccountCode = null, long? costCenterAccountCode = null, long? projectAccountCode = null, long? referenceDocumentCode = null, bool? hasReferenceDocument = null, long? currencyTypeCode = null, bool? isFinalized = null, bool? hasBankDiscrepancyLink = null, bool? isSettled = null, string selectionCriteria = null, string filter = null)
        {
            // Built with the same arguments as the list query, minus states, grouping and previous
            // balance, which this method does not accept.
            var sqlCommand = GetArticlesSql(fromFiscalYear, toFiscalYear, fromDate, toDate, types, subsidiaryAccountCodes, subSystem, false, fromNumber, toNumber,
                                            groupAccountCode, ledgerAccountCode, null, detailAccountCode, costCenterAccountCode, projectAccountCode,
                                            referenceDocumentCode, currencyTypeCode, hasReferenceDocument, isFinalized, hasBankDiscrepancyLink, isSettled, null, selectionCriteria);
            // The footer is computed by the base class over this unpaged SQL.
            return await GetActionFooterAsync<ArticleActionDto>(actionFooter, sqlCommand, filter);
        }

        /// <summary>
        /// Lists lines of regular documents and notes of the current year together. Each selection
        /// entry is "Code,IsNote", for example '42,1'.
        /// </summary>
        public async Task<ResultSet<ArticleDto>> GetAllStateArticlesAsync(long? documentNumber = null, bool? isNoteDocument = null, string selectionCriteria = null,
                                                                          string filter = null, string sort = null, int pageNo = 0)
        {
            // Both halves come from GetArticlesSql, so they return the same columns and UNION ALL
            // lines them up. The IsNote column, 0 or 1, tells which table a row came from. The
            // selection check pairs the line code with IsNote, so a regular line and a note line
            // with the same code are told apart.
            var sqlCommand = $"SELECT * FROM ({Environment.NewLine}" +
                             $"   {GetArticlesSql(_fiscalYear, _fiscalYear)}" + Environment.NewLine +
                             $"UNION ALL{Environment.NewLine}" +
                             $"   {GetArticlesSql(_fiscalYear, _fiscalYear, isNote: true)}" + Environment.NewLine +
                             $")T{Environment.NewLine}" +
                             $"WHERE 1=1{Environment.NewLine}" +
                             $"{(documentNumber.HasValue ? $"AND DocumentNumber={documentNumber}" : "")}{Environment.NewLine}" +
                             $"{(isNoteDocument.HasValue ? $"AND IsNote={isNoteDocument.Value.ToInt()}" : "")}{Environment.NewLine}" +
                             $"{(selectionCriteria.IsNotEmpty() ? "AND CAST(Code as varchar(50)) + ',' + CAST(IsNote as varchar(1)) IN (" + ToSqlValueList(selectionCriteria) + ")" : "")}";
            // The outer WHERE filters on the aliases DocumentNumber and IsNote produced inside T.
            return await base.GetAllAsync<ArticleDto>(sqlCommand, filter, pageNo, sort);
        }

        /// <summary>
        /// Footer counterpart of GetAllStateArticlesAsync. The two must keep identical SQL so list
        /// and footer agree.
        /// </summary>
        public async Task<ArticleActionDto> GetAllStateArticlesActionAsync(string actionFooter, long? documentNumber = null, bool? isNoteDocument = null, string selectionCriteria = null, string filter = null)
        {
            // A copy of the query in GetAllStateArticlesAsync. A change to one must be made to the
            // other.
            var sqlCommand = $"SELECT * FROM ({Environment.NewLine}" +
                             $"   {GetArticlesSql(_fiscalYear, _fiscalYear)}" + Environment.NewLine +
                             $"UNION ALL{Environment.NewLine}" +
                             $"   {GetArticlesSql(_fiscalYear, _fiscalYear, isNote: true)}" + Environment.NewLine +
                             $")T{Environment.NewLine}" +
                             $"WHERE 1=1{Environment.NewLine}" +
                             $"{(documentNumber.HasValue ? $"AND DocumentNumber={documentNumber}" : "")}{Environment.NewLine}" +
                             $"{(isNoteDocument.HasValue ? $"AND IsNote={isNoteDocument.Value.ToInt()}" : "")}{Environment.NewLine}" +
                             $"{(selectionCriteria.IsNotEmpty() ? "AND CAST(Code as varchar(50)) + ',' + CAST(IsNote as varchar(1)) IN (" + ToSqlValueList(selectionCriteria) + ")" : "")}";
            // The footer is computed over all matching lines of both tables.
            return await GetActionFooterAsync<ArticleActionDto>(actionFooter, sqlCommand, filter);
        }

        /// <summary>
        /// The note table is checked only when the year has no regular document. Either source is
        /// enough to count as a link.
        /// </summary>
        public async Task<bool> HasLinkFiscalYearAsync(short fiscalYear)
        {
            // The year is counted across all branches and states of TblSanad.
            var sqlCommand = $"SELECT COUNT(*) FROM TblSanad WITH(NOLOCK) WHERE SalMali = {fiscalYear}";
            // A nonzero count makes the NoteSanad query unnecessary.
            var count = await _connectionContext.ExecuteScalarAsync<long>(sqlCommand);

            // Only an empty regular table leads to the second query.
            if (count == 0)
            {
                // Notes of the year count as a link as well.
                sqlCommand = $"SELECT COUNT(*) FROM NoteSanad WITH(NOLOCK) WHERE SalMali = {fiscalYear}";
                // Replaces the count, so the result reflects notes only when no regular header
                // exists.
                count = await _connectionContext.ExecuteScalarAsync<long>(sqlCommand);
            }

            // Any header in either table counts as a link.
            return count > 0;
        }

        /// <summary>
        /// True when any regular line in any fiscal year uses the subsidiary account. Note lines
        /// are not checked.
        /// </summary>
        public async Task<bool> HasLinkSubsidiaryAccountAsync(long subsidiaryCode)
        {
            // No year or branch filter applies.
            var sqlCommand = $"SELECT COUNT(*) FROM TblDetail WITH(NOLOCK) WHERE Moain_No = {subsidiaryCode}";
            // One line is enough to report a link.
            return await _connectionContext.ExecuteScalarAsync<long>(sqlCommand) > 0;
        }

        /// <summary>
        /// The count is grouped, so no matching line gives no row and the result is false. This
        /// level and the two below differ only in which column they join on.
        /// </summary>
        public async Task<bool> HasLinkSubsidiaryAccountDetailLevelAsync(long subsidiaryAccountCode)
        {
            // The INNER JOIN keeps only lines whose Hasab_No exists in Tbltafzili. Codemoain
            // resolves to that table's column, so the groups are per owning subsidiary of the
            // detail account. Each group holds at least one row, so the first row's count is above
            // 0 whenever any row exists.
            var sqlCommand = $"SELECT COUNT(*){Environment.NewLine}" +
                             $"FROM TblDetail Dt WITH(NOLOCK){Environment.NewLine}" +
                             $"INNER JOIN Tbltafzili Tf WITH(NOLOCK) ON Tf.Code = Dt.Hasab_No{Environment.NewLine}" +
                             $"   WHERE Moain_No = {subsidiaryAccountCode}{Environment.NewLine}" +
                             $"GROUP BY Codemoain ";
            // ExecuteScalarAsync reads the count of the first group only. That is enough, because
            // any group means a match.
            return await _connectionContext.ExecuteScalarAsync<long>(sqlCommand) > 0;
        }

        /// <summary>
        /// Same check as the detail level, joined on the cost-center column Mhazineh_NO.
        /// </summary>
        public async Task<bool> HasLinkSubsidiaryAccountCostCenterLevelAsync(long subsidiaryAccountCode)
        {
            // Only lines whose cost-center code exists in Tbltafzili are counted.
            var sqlCommand = $"SELECT COUNT(*){Environment.NewLine}" +
                             $"FROM TblDetail Dt WITH(NOLOCK){Environment.NewLine}" +
                             $"INNER JOIN Tbltafzili Tf WITH(NOLOCK) ON Tf.Code = Dt.Mhazineh_NO{Environment.NewLine}" +
                             $"WHERE Moain_No = {subsidiaryAccountCode}{Environment.NewLine}" +
                             $"GROUP BY Codemoain ";
            // Any group gives a count above zero, so any match returns true.
            return await _connectionContext.ExecuteScalarAsync<long>(sqlCommand) > 0;
        }

        /// <summary>
        /// Same check as the detail level, joined on the project column Project_No.
        /// </summary>
        public async Task<bool> HasLinkSubsidiaryAccountProjectLevelAsync(long subsidiaryAccountCode)
        {
            // Only lines whose project code exists in Tbltafzili are counted.
            var sqlCommand = $"SELECT COUNT(*){Environment.NewLine}" +
                             $"FROM TblDetail Dt WITH(NOLOCK){Environment.NewLine}" +
                             $"INNER JOIN Tbltafzili Tf WITH(NOLOCK) ON Tf.Code = Dt.Project_No{Environment.NewLine}" +
                             $"WHERE Moain_No = {subsidiaryAccountCode}{Environment.NewLine}" +
                             $"GROUP BY Codemoain ";
            // As in the other two levels, a missing row means false.
            return await _connectionContext.ExecuteScalarAsync<long>(sqlCommand) > 0;
        }

        /// <summary>
        /// Any line that uses the code as detail, cost-center or project account counts as a link.
        /// </summary>
        public async Task<bool> HasLinkDetailAccountAsync(long detailAccountCode)
        {
            // One code is tested against all three columns, so a code used only as a project still
            // counts as a detail link. No year filter applies.
            var sqlCommand =
                $"SELECT COUNT(*) FROM TblDetail WITH(NOLOCK) WHERE Hasab_No = {detailAccountCode} OR Mhazineh_NO = {detailAccountCode} OR Project_No = {detailAccountCode}";
            // Returns true for any matching line in TblDetail. Note lines are not checked.
            return await _connectionContext.ExecuteScalarAsync<long>(sqlCommand) > 0;
        }

        /// <summary>
        /// True when a row in Trs_TasviePos points at a line of the given treasury document serial
        /// in that fiscal year.
        /// </summary>
        public async Task<bool> HasLinkTreasuryDocumentItemAsync(long treasuryDocumentSerial, short fiscalYear)
        {
            // Trs_TasviePos is matched to Trs_Rizsanad on CodeTrsRec = CodeRiz. The year filter
            // applies to Trs_TasviePos.SalMali only.
            var sqlCommand = $"SELECT COUNT(*) {Environment.NewLine}" +
                             $"FROM Trs_TasviePos T1 {Environment.NewLine}" +
                             $"INNER JOIN Trs_Rizsanad T2 ON T2.CodeRiz = T1.CodeTrsRec {Environment.NewLine}" +
                             $"WHERE T2.CodeSanadS = {treasuryDocumentSerial} AND T1.SalMali = {fiscalYear}";
            // Any joined row means a link.
            return await _connectionContext.ExecuteScalarAsync<long>(sqlCommand) > 0;
        }

        /// <summary>
        /// True only when every given number is a temporary document: Gatee 0 and not finalized. A
        /// repeated number in the list makes the counts differ, so it returns false. Rows with
        /// Gatee NULL are not counted.
        /// </summary>
        public async Task<bool> IsInTempStateAsync(IEnumerable<long> numbers)
        {
            // Example: numbers 3, 4 and 5 where 5 is certain give a count of 2, which is not 3, so
            // the result is false. A number that does not exist in the year also lowers the count.
            var sqlCommand = $"SELECT COUNT(*) {Environment.NewLine}" +
                             $"FROM TblSanad WITH(NOLOCK) {Environment.NewLine}" +
                             $"WHERE SalMali = {_fiscalYear} {Environment.NewLine}" +
                             $"   AND Gatee = 0 {Environment.NewLine}" +
                             $"   AND ISNULL(IsSanadUpdated,0) = 0 {Environment.NewLine}" +
                             $"   AND Code IN ({numbers.Join(",")}) ";
            // numbers is enumerated twice, once for Join and once for Count, so a lazy sequence
            // must give the same items both times.
            return await _connectionContext.ExecuteScalarAsync<long>(sqlCommand) == numbers.Count();
        }

        /// <summary>
        /// Same count comparison as IsInTempStateAsync, but for certain documents that are not yet
        /// finalized.
        /// </summary>
        public async Task<bool> IsInCertainStateAsync(IEnumerable<long> numbers)
        {
            // Gatee must be exactly 1 and IsSanadUpdated 0 or NULL, so finalized documents make
            // the result false.
            var sqlCommand = $"SELECT COUNT(*) {Environment.NewLine}" +
                             $"FROM TblSanad WITH(NOLOCK) {Environment.NewLine}" +
                             $"WHERE SalMali = {_fiscalYear}{Environment.NewLine}" +
                             $"   AND Gatee = 1  {Environment.NewLine}" +
                             $"   AND ISNULL(IsSanadUpdated,0)= 0 {Environment.NewLine}" +
                             $"   AND Code IN ({numbers.Join(",")}) ";
            // Every given number must match exactly one row for the counts to agree.
            return await _connectionContext.ExecuteScalarAsync<long>(sqlCommand) == numbers.Count();
        }

        /// <summary>
        /// True when the document of that number and fiscal year is in the certain state.
        /// </summary>
        public async Task<bool> IsCertainedAsync(long number, short fiscalYear)
        {
            // Number and year are sent as parameters. Unlike IsInCertainStateAsync, finalized
            // documents with Gatee 1 also match.
            var sqlCommand = $"SELECT COUNT(*) {Environment.NewLine}" +
                             $"FROM TblSanad WITH(NOLOCK) {Environment.NewLine}" +
                             $"WHERE SalMali = @FiscalYear{Environment.NewLine}" +
                             $"   AND Code = @Number{Environment.NewLine}" +
                             $"   AND Gatee = 1 ";
            // Any matching row gives true. A missing document gives false.
            return await _connectionContext.ExecuteScalarAsync<long>(sqlCommand, new { Number = number, FiscalYear = fiscalYear }) > 0;
        }

        /// <summary>
        /// True when every number exists as a note header in the current year. As in the state
        /// checks, a repeated or missing number makes the counts differ.
        /// </summary>
        public async Task<bool> IsInNoteStateAsync(IEnumerable<long> numbers)
        {
            // Only existence is tested. A note has no certain or final state columns here.
            var sqlCommand = $"SELECT COUNT(*) FROM NoteSanad WITH(NOLOCK) WHERE SalMali = {_fiscalYear} AND Code IN ({numbers.Join(",")}) ";
            // Compared with numbers.Count(), which enumerates the list a second time.
            return await _connectionContext.ExecuteScalarAsync<long>(sqlCommand) == numbers.Count();
        }

        /// <summary>
        /// True when the current year has any note dated on or before toDate, time of day included.
        /// </summary>
        public async Task<bool> IsNoteDocumentExistsAsync(DateTime toDate)
        {
            // toDate is a parameter, so its time part is compared as given.
            var sqlCommand = $"SELECT COUNT(*) FROM NoteSanad With(nolock) WHERE SalMali = {_fiscalYear} AND Doc_dateM <= @ToDate";
            // Any note up to that moment gives true.
            return await _connectionContext.ExecuteScalarAsync<long>(sqlCommand, new { ToDate = toDate }) > 0;
        }

        /// <summary>
        /// Returns lines of the document that take part in a settlement on either side. DISTINCT
        /// removes a line settled against several others more than once.
        /// </summary>
        public async Task<IEnumerable<long>> GetSettledArticleCodesAsync(long number, short fiscalYear)
        {
            var sqlCommand = $"SELECT DISTINCT T2.Code {Environment.NewLine}" +
                             $"FROM Hs_ArtiklPassed T1{Environment.NewLine}" +
                             $"INNER JOIN TblDetail T2 ON (T2.Code = T1.ArtiklBed OR T2.Code = T1.ArtiklBes){Environment.NewLine}" +
                             $"WHERE T2.Sanad_No = {number} {Environment.NewLine}" +
                             $"   AND SalMali = {fiscalYear}";
            // Returns an empty list when no line of the document is settled.
            return await _connectionContext.QueryAsync<long>(sqlCommand);
        }

        /// <summary>
        /// Light read of line code, date, debit and credit, filtered by any mix of line codes,
        /// document number and year.
        /// </summary>
        public async Task<IEnumerable<ArticleLiteDto>> GetArticlesLiteAsync(IEnumerable<long> articleCodes = null, long? documentNumber = null, short? fiscalYear = null)
        {
            // Reads the view VTblDetail, which supplies Doc_dateM for each line. With no arguments
            // every line of every year is returned.
            var sqlCommand = $"SELECT {Environment.NewLine}" +
                             $"   Code,{Environment.NewLine}" +
                             $"   DocumentDate = Doc_dateM,{Environment.NewLine}" +
                             $"   Credit = Bastankar,{Environment.NewLine}" +
                             $"   Debit = Badahkar{Environment.NewLine}" +
                             $"FROM VTblDetail WITH(NOLOCK) " + Environment.NewLine +
                             $"WHERE 1=1" + Environment.NewLine +
                             $"   {(articleCodes != null ? "AND Code IN (" + articleCodes.Join(",") + ") " : "")}" + Environment.NewLine +
                             $"   {(documentNumber.HasValue ? $"AND Sanad_No={documentNumber}" : "")}" + Environment.NewLine +
                             $"   {(fiscalYear.HasValue ? $"AND SalMali={fiscalYear}" : "")}";
            // The result is not paged.
            return await _connectionContext.QueryAsync<ArticleLiteDto>(sqlCommand);
        }

        /// <summary>
        /// Returns null when the header is missing. Otherwise it loads the lines of that one
        /// document and the local date.
        /// </summary>
        public async Task<DocumentDto> GetAsync(short fiscalYear, long number, bool isNote = false)
        {
            // Loads the header first. A missing header skips the line query.
            var header = await GetHeaderAsync(fiscalYear, number, isNote);
            // Without a header there are no lines to load and null is returned.
            if (header is not null)
            {
                // fromNumber equal to toNumber makes GetArticlesSql use Sn.Code = number, and
                // equal years use SalMali = year. isNote switches it to NoteSanad and NoteDetail.
                var sqlCommand = GetArticlesSql(fromFiscalYear: fiscalYear, toFiscalYear: fiscalYear, fromNumber: number, toNumber: number, isNote: isNote) ?? "";
                // Items are only the lines that pass the branch filter inside GetArticlesSql, the
                // same filter the header passed.
                header.Items = await _connectionContext.QueryAsync<ArticleDto>(sqlCommand);
                // DateLocal is filled from the loaded Date through GetSystemDate.
                // UpdateHeaderAsync later writes it to Doc_Date.
                header.DateLocal = header.Date.GetSystemDate();
            }

            // The header is returned with its lines, or null when none was found.
            return header;
        }

        /// <summary>
        /// Runs the stored procedure Sp_Hs_SetHsSanadAutoCode for one fiscal year. Its effect is
        /// not visible here.
        /// </summary>
        public async Task SetAutoCodeAsync(short fiscalYear)
        {
            // The year is the only positional argument.
            var sqlCommand = $"EXECUTE dbo.Sp_Hs_SetHsSanadAutoCode {fiscalYear} ";
            // No result is read back.
            await _connectionContext.ExecuteAsync(sqlCommand);
        }

        /// <summary>
        /// Records that part of a debit line is settled against a credit line. A second call for
        /// the same pair adds another row, and the settled sums in GetArticlesSql add them up.
        /// </summary>
        public async Task SettleArticleAsync(long debitArticleCode, long creditArticleCode, decimal settlementAmount)
        {
            // The amount is written with the invariant culture, so the decimal separator is a
            // period whatever the thread culture is. Example: 1250.5 is written as 1250.5 and not
            // 1250,5.
            var sqlCommand = $"INSERT INTO Hs_ArtiklPassed({Environment.NewLine}" +
                             $"   ArtiklBed,{Environment.NewLine}" +
                             $"   ArtiklBes,{Environment.NewLine}" +
                             $"   MablaghPass){Environment.NewLine}" +
                             $"VALUES({Environment.NewLine}" +
                             $"   {debitArticleCode},{Environment.NewLine}" +
                             $"   {creditArticleCode},{Environment.NewLine}" +
                             $"   {settlementAmount.ToString(CultureInfo.InvariantCulture)})";
            // No check is made here that the amount fits the remaining amount of either line.
            await _connectionContext.ExecuteAsync(sqlCommand);
        }

        /// <summary>
        /// Removes every settlement row of one debit and credit pair, including repeated rows for
        /// that pair.
        /// </summary>
        public async Task DeleteSettleArticleAsync(long debitArticleCode, long creditArticleCode)
        {
            // Both codes must match, so settlements of either line with other lines remain.
            var sqlCommand = $"DELETE Hs_ArtiklPassed WHERE ArtiklBed = {debitArticleCode} AND ArtiklBes = {creditArticleCode}";
            // Runs as a single statement.
            await _connectionContext.ExecuteAsync(sqlCommand);
        }

        /// <summary>
        /// Removes every settlement in which these lines are the debit side.
        /// </summary>
        public async Task DeleteByDebitArticleAsync(IEnumerable<long> debitArticleCodes)
        {
            // The codes are joined into the IN list as interpolated numbers.
            var sqlCommand = $"DELETE Hs_ArtiklPassed{Environment.NewLine}" +
                             $"WHERE ArtiklBed IN ({debitArticleCodes.Join(",")})";
            // Affects any fiscal year, since settlements carry no year here.
            await _connectionContext.ExecuteAsync(sqlCommand);
        }

        /// <summary>
        /// Removes every settlement in which these lines are the credit side.
        /// </summary>
        public async Task DeleteByCreditArticleAsync(IEnumerable<long> creditArticleCodes)
        {
            // Dapper expands an enumerable parameter used with IN @name into one parameter per
            // value, so no parentheses are written around it.
            var sqlCommand = $"DELETE Hs_ArtiklPassed{Environment.NewLine}" +
                             "WHERE ArtiklBes IN @CreditArticleCodes";
            // The anonymous property name matches @CreditArticleCodes.
            await _connectionContext.ExecuteAsync(sqlCommand, new { CreditArticleCodes = creditArticleCodes });
        }

        /// <summary>
        /// Detaches every current-year document from the given reference documents.
        /// </summary>
        public async Task UnLinkReferenceDocumentAsync(IEnumerable<long> referenceDocumentCodes)
        {
            // Other years keep their link even for the same reference code.
            var sqlCommand = $"UPDATE TblSanad SET CodeSanadMarja = NULL WHERE CodeSanadMarja IN ({referenceDocumentCodes.Join(",")}) AND SalMali = {_fiscalYear}";
            // UpdateReferenceDocumentCode sets this column; this statement clears it by reference
            // code instead of by document.
            await _connectionContext.ExecuteAsync(sqlCommand);
        }

        /// <summary>
        /// Lists lines of temporary-type documents, filtered by settlement state and side. The
        /// totals come from the same query without paging, so they cover every matching line and
        /// not only the current page.
        /// </summary>
        public async Task<ArticleSettledResultSet> GetArticlesBySettlementStateAsync(DebitCreditType articleType, bool? isSettled,
                                                                                     long? subsidiaryAccountCode = null, long? detailAccountCode = null,
                                                                                     long? costCenterAccountCode = null, long? projectAccountCode = null,
                                                                                     DateTime? fromDate = null, DateTime? toDate = null, decimal? amount = null, short? fiscalYear = null,
                                                                                     string selectionCriteria = null, string filter = null, string sort = null, int pageNo = 0)
        {
            // The arguments are positional: the fifth is the type list, the thirteenth to
            // sixteenth are the four account codes, then isSettled, articleType as
            // debitCreditType, and selectionCriteria. A null fiscalYear leaves both year bounds
            // unset, so every year is searched.
            var sqlCommand = GetArticlesSql(fiscalYear,
                                            fiscalYear,
                                            fromDate,
                                            toDate,
                                            new List<AccDocumentType> { AccDocumentType.Normal },
                                            null,
                                            null,
                                            false,
                                            null,
                                            null,
                                            null,
                                            null,
                                            subsidiaryAccountCode,
                                            detailAccountCode,
                                            costCenterAccountCode,
                                            projectAccountCode,
                                            null,
                                            null,
                                            null,
                                            null,
                                            null,
                                            isSettled,
                                            articleType,
                                            selectionCriteria);
            // Only an amount that is given adds the extra condition.
            if (amount.HasValue)
            {
                // Relies on the query ending in WHERE 1=1. Because each line has one side only,
                // Debit + Credit is the line amount.
                sqlCommand += $"AND (Debit + Credit = {amount})";
            }

            // The paged page of lines. Its SQL is the same as the totals query below.
            var result = await base.GetAllAsync<ArticleDto>(sqlCommand, filter, pageNo, sort);
            // SUM without GROUP BY always yields one row, so QueryFirstAsync always has a row to
            // read, with NULL sums when nothing matched.
            var resultSet = await _connectionContext.QueryFirstAsync<ArticleSettledResultSet>("SELECT " + Environment.NewLine +
                                                                      "   SumDebit = SUM(Debit)," + Environment.NewLine +
                                                                      "   SumCredit = SUM(Credit)," + Environment.NewLine +
                                                                      "   SumRemained = SUM(RemainedAmount)" + Environment.NewLine +
                                                                      $"FROM ({sqlCommand}) T");
            // The page and total record count from the paged call are copied onto the totals
            // object.
            resultSet.Result = result.Result;
            // RecordCount counts all matching lines, not just this page.
            resultSet.RecordCount = result.RecordCount;

            // One object carries the page, the record count and the three totals.
            return resultSet;
        }

        /// <summary>
        /// The side is flipped: for a credit line this returns the debit lines settled against it,
        /// and for a debit line the credit lines.
        /// </summary>
        public async Task<ResultSet<ArticleDto>> GetSettledArticlesAsync(long articleCode, DebitCreditType articleType, string selectionCriteria = null, string filter = null, string sort = null, int pageNo = 0)
        {
            articleType = articleType == DebitCreditType.Credit ? DebitCreditType.Debit : DebitCreditType.Credit;
            // T4 is DISTINCT, so a line settled twice against the same article appears once. The
            // article listing is limited to Normal documents of the current year.
            var sqlCommand = $"SELECT T1.*{Environment.NewLine}" +
                             $"FROM ({Environment.NewLine}" +
                             $"   {GetArticlesSql(_fiscalYear, _fiscalYear, types: new List<AccDocumentType> { AccDocumentType.Normal }, debitCreditType: articleType, selectionCriteria: selectionCriteria)}" + Environment.NewLine +
                             $") T1{Environment.NewLine}" +
                             $"INNER JOIN ({Environment.NewLine}" +
                             $"   SELECT DISTINCT ArticleCode = {(articleType == DebitCreditType.Credit ? "ArtiklBes" : "ArtiklBed")}{Environment.NewLine}" +
                             $"   FROM Hs_ArtiklPassed{Environment.NewLine}" +
                             $"   WHERE 1=1{Environment.NewLine}" +
                             $"       AND {(articleType == DebitCreditType.Credit ? "ArtiklBed" : "ArtiklBes")} = {articleCode}{Environment.NewLine}" +
                             $") T4 ON T4.ArticleCode = T1.Code";

            // Paging, filtering and sorting apply to the joined result.
            return await base.GetAllAsync<ArticleDto>(sqlCommand, filter, pageNo, sort);
        }

        /// <summary>
        /// Lines of one document whose account combination, as of the date, has a balance running
        /// against its subsidiary's balance type. Type 1 is in credit and type 2 is in debit. At
        /// most 20 rows are returned.
        /// </summary>
        public async Task<IEnumerable<SubsiadiaryAccountBalanceDto>> GetSubsidiaryAccountBalance(long code, DateTime date, short fiscalYear)
        {
            // The inner query T computes each account combination's balance up to the date.
            // Example: a subsidiary with StateMandehHesab 1 whose lines total debit 100 and credit
            // 300 gives -200, which passes HAVING. ISNULL(..., -1) on both sides lets NULL codes
            // match NULL codes in the join. TOP 20 has no ORDER BY.
            var sqlCommand = $"SELECT TOP 20 {Environment.NewLine}" +
                             $"   Code = AR.Moain_No,{Environment.NewLine}" +
                             $"   AccountBalanceType = MO.StateMandehHesab,{Environment.NewLine}" +
                             $"   DocumentItemIndex = Radif,{Environment.NewLine}" +
                             $"   Balance,{Environment.NewLine}" +
                             $"   Name=MO.Name{Environment.NewLine}" +
                             $"FROM TblDetail AR WITH(NOLOCK)  {Environment.NewLine}" +
                             $"INNER JOIN TblSanad SN ON SN.Code=AR.Sanad_No AND SN.SalMali=AR.SalMali {Environment.NewLine}" +
                             $"INNER JOIN Tblmoain MO ON MO.Code=AR.Moain_No {Environment.NewLine}" +
                             $"INNER JOIN ({Environment.NewLine}" +
                             $"   SELECT {Environment.NewLine}" +
                             $"       Moain_No,{Environment.NewLine}" +
                             $"       StateMandehHesab,{Environment.NewLine}" +
                             $"       Hasab_No,{Environment.NewLine}" +
                             $"       Project_No,{Environment.NewLine}" +
                             $"       Mhazineh_NO,{Environment.NewLine}" +
                             $"       Balance = SUM(ISNULL(Badahkar,0)) - SUM(ISNULL(Bastankar,0)) {Environment.NewLine}" +
                             $"   FROM TblDetail AR WITH(NOLOCK)  {Environment.NewLine}" +
                             $"   INNER JOIN TblSanad SN WITH(NOLOCK) ON SN.Code = AR.Sanad_No AND AR.SalMali = SN.SalMali {Environment.NewLine}" +
                             $"   INNER JOIN Tblmoain MO WITH(NOLOCK) ON MO.Code = AR.Moain_No {Environment.NewLine}" +
                             $"   WHERE SN.SalMali = {fiscalYear}{Environment.NewLine}" +
                             $"       AND SN.Doc_DateM <= @Date{Environment.NewLine}" +
                             $"   GROUP BY Moain_No,StateMandehHesab, Hasab_No, Project_No, Mhazineh_NO {Environment.NewLine}" +
                             $"   HAVING (StateMandehHesab = 1 AND SUM(Badahkar-Bastankar) < 0) OR (StateMandehHesab = 2 AND SUM(Bastankar-Badahkar) < 0) {Environment.NewLine}" +
                             $"   ){Environment.NewLine}" +
                             $"T ON T.Moain_No=AR.Moain_No {Environment.NewLine}" +
                             $"       AND ISNULL(T.Hasab_No,-1) = ISNULL(AR.Hasab_No,-1) {Environment.NewLine}" +
                             $"       AND ISNULL(T.Project_No,-1) = ISNULL(AR.Project_No,-1) {Environment.NewLine}" +
                             $"       AND ISNULL(T.Mhazineh_NO,-1) = ISNULL(AR.Mhazineh_NO,-1) {Environment.NewLine}" +
                             $"WHERE SN.Code = {code}" + Environment.NewLine +
                             $"  AND SN.SalMali = {fiscalYear}{Environment.NewLine}" +
                             $"  AND MO.StateMandehHesab IN(1,2) {Environment.NewLine}" +
                             $"  AND ISNULL(T.Balance,0) <> 0";

            // The date goes in as a parameter, while the code and year are interpolated.
            return await _connectionContext.QueryAsync<SubsiadiaryAccountBalanceDto>(sqlCommand, new { Date = date });
        }

        /// <summary>
        /// True when the number is free in the year. Passing currentNumber lets a document keep its
        /// own number while it is being edited.
        /// </summary>
        public async Task<bool> CheckUniqueNumber(bool isNote, long number, long fiscalYear, long? currentNumber = null)
        {
            // Example: editing document 10 and keeping 10 gives Code = 10 AND Code <> 10, a count
            // of 0 and true. Changing 10 to 12 when 12 exists gives 1 and false.
            var sqlCommand = $"SELECT COUNT(*) {Environment.NewLine}" +
                             $"FROM {(isNote ? "NoteSanad" : "TblSanad")} WITH(NOLOCK) {Environment.NewLine}" +
                             $"WHERE Code = {number} {Environment.NewLine}" +
                             $"   AND SalMali = {fiscalYear} {Environment.NewLine}" +
                             $"   {(currentNumber.HasValue ? $" AND Code <> {currentNumber}" : "")}";
            // Zero rows means the number is free. No lock is held, so the result holds only for
            // this moment.
            return await _connectionContext.ExecuteScalarAsync<long>(sqlCommand) == 0;
        }

        /// <summary>
        /// True when any of the numbers was issued by a system other than accounting.
        /// </summary>
        public async Task<bool> IsExistsFromOtherSystemAsync(short fiscalYear, IEnumerable<long> numbers)
        {
            // A NULL SystemSanad fails the <> test and is not counted as another system.
            var sqlCommand = $"SELECT COUNT(*) {Environment.NewLine}" +
                             $"FROM TblSanad  WITH(NOLOCK) {Environment.NewLine}" +
                             $"WHERE LOWER(SystemSanad) <> N'hesab' {Environment.NewLine}" +
                             $"   AND SalMali = {fiscalYear} {Environment.NewLine}" +
                             $"   AND Code IN ({numbers.Join(",")})";
            // One such document is enough for true.
            return await _connectionContext.ExecuteScalarAsync<long>(sqlCommand) > 0;
        }

        /// <summary>
        /// True when the fiscal year has a header with CodeSanadType 2.
        /// </summary>
        public async Task<bool> IsExistOpeningDocumentAsync(short fiscalYear)
        {
            // Only TblSanad is checked, across every branch.
            var sqlCommand = $"SELECT COUNT(*) FROM TblSanad WITH(NOLOCK) WHERE CodeSanadType = 2 AND SalMali = {fiscalYear}";
            // Any row gives true.
            return await _connectionContext.ExecuteScalarAsync<long>(sqlCommand) > 0;
        }

        /// <summary>
        /// Counts the given numbers of the year that are certain (Gatee 1) and carry a reference
        /// document.
        /// </summary>
        public async Task<long> GetReferencedDocumentCountAsync(short fiscalYear, IEnumerable<long> numbers)
        {
            // Gatee must be exactly 1, so temporary documents with a reference are not counted.
            var sqlCommand = $"SELECT COUNT(*) {Environment.NewLine}" +
                             $"FROM TblSanad WITH(NOLOCK){Environment.NewLine}" +
                             $"WHERE SalMali = {fiscalYear}{Environment.NewLine}" +
                             $"   AND Gatee = 1 {Environment.NewLine}" +
                             $"   AND CodeSanadMarja IS NOT NULL {Environment.NewLine}" +
                             $"   AND Code IN ({numbers.Join(",")})";
            // The raw count is returned for the caller to compare.
            return await _connectionContext.ExecuteScalarAsync<long>(sqlCommand);
        }

        /// <summary>
        /// Counts finalized documents dated after the given date in that year.
        /// </summary>
        public async Task<long> GetAheadFinalizedDocumentCountAsync(short fiscalYear, DateTime date)
        {
            // Doc_datem is compared with its time, strictly after the given moment. Example: a
            // finalized document at 10:00 is counted against 09:00 of the same day.
            var sqlCommand = $"SELECT COUNT(*) {Environment.NewLine}" +
                             $"FROM Tblsanad WITH(NOLOCK) {Environment.NewLine}" +
                             $"WHERE IsSanadUpdated = 1 {Environment.NewLine}" +
                             $"   AND SalMali = {fiscalYear}{Environment.NewLine}" +
                             $"   AND Doc_datem > @Date";
            // The date is sent as a parameter.
            return await _connectionContext.ExecuteScalarAsync<long>(sqlCommand, new { Date = date });
        }

        /// <summary>
        /// True when every treasury-issued document of the year is still referenced by a treasury
        /// voucher, petty-cash voucher or POS settlement.
        /// </summary>
        public async Task<bool> CheckLinkWithTreasurySystemAsync()
        {
            // Each subquery excludes NULL codes. In SQL, NOT IN over a list that contains NULL
            // matches no row, so without those filters every header would be treated as linked. A
            // zero count means each treasury-issued header of the year is referenced by at least
            // one of the three tables.
            var sqlCommand = $"SELECT COUNT(*) {Environment.NewLine}" +
                             $"FROM TblSanad WITH(NOLOCK){Environment.NewLine}" +
                             $"WHERE SystemSanad = '{GetSystemName(SystemModule.TRS)}'{Environment.NewLine}" +
                             $"   AND SalMali = {_fiscalYear}{Environment.NewLine}" +
                             $"   AND Code NOT IN (SELECT Codehs_sanad FROM Trs_SanadS WHERE SalMali ={_fiscalYear} AND Codehs_sanad IS NOT NULL){Environment.NewLine}" +
                             $"   AND Code NOT IN (SELECT Codehs_sanad FROM KHZ_SanadTankhah WHERE SalMali ={_fiscalYear} AND Codehs_sanad IS NOT NULL){Environment.NewLine}" +
                             $"   AND Code NOT IN (SELECT CodeHsSanad FROM Trs_TasviePos WHERE SalMali ={_fiscalYear} AND CodeHsSanad IS NOT NULL)";
            // True when no unreferenced treasury header remains.
            return await _connectionContext.ExecuteScalarAsync<long>(sqlCommand) == 0;
        }

        /// <summary>
        /// Log keys use the format "Code;SalMali". When there is no login info, user code 0 is
        /// logged.
        /// </summary>
        public async Task InsertLogAsync(string description, string operationName, string keyValue)
        {
            // The user code is read at call time and defaults to 0 when LoginInfo is null. The
            // group label comes from _translate, and the last argument is always empty.
            await InsertGeneralLogAsync(description, operationName, _tokenHelper.LoginInfo?.UserCode.ToInt() ?? 0,
                                        keyValue, "Code;SalMali", _translate.GetValue("سند حسابداری"), "");
        }

        #region private method

        /// <summary>
        /// The procedure takes arguments by position, so this order must match its parameter list.
        /// The empty text and the table name are fixed arguments.
        /// </summary>
        private async Task InsertHeaderAsync(Document entity)
        {
            // DynamicParameters(entity) exposes every public entity property by name, so each
            // @name here must match a Document property exactly.
            var sqlCommand = "EXEC Sp_Hs_InsertSanad " + Environment.NewLine +
                             "   @Number," + Environment.NewLine +
                             "   @FiscalYear," + Environment.NewLine +
                             "   @Summary," + Environment.NewLine +
                             "   @Date," + Environment.NewLine +
                             "   @RegDate," + Environment.NewLine +
                             "   @IsCertain," + Environment.NewLine +
                             "   @SecondaryCode," + Environment.NewLine +
                             "   @ReferenceCode," + Environment.NewLine +
                             "   @IssuerUsername," + Environment.NewLine +
                             "   @FinalizerUsername," + Environment.NewLine +
                             "   N''," + Environment.NewLine +
                             "   @IssuerSystem," + Environment.NewLine +
                             "   @DailyCode," + Environment.NewLine +
                             "   @Type," + Environment.NewLine +
                             "   @BranchCode," + Environment.NewLine +
                             "   'TblSanad'";
            // The entity is passed as well as the parameters, so the base insert helper can use
            // it.
            await _connectionContext.InsertAsync<Document>(sqlCommand, new DynamicParameters(entity), entity: entity);
        }


        /// <summary>
        /// Positional arguments as well. The empty strings and NULLs fill unused procedure
        /// parameters in their places.
        /// </summary>
        private async Task InsertItemAsync(DocumentItem entity, bool isNote = false)
        {
            // isNote chooses between the note and regular line procedures. Both take the same
            // positional argument list.
            var sqlCommand = $"EXEC {(isNote ? "Sp_Hs_InsertNewNoteDetail" : "Sp_Hs_InsertNewTblDetail")}" + Environment.NewLine +
                             "   @FiscalYear," + Environment.NewLine +
                             "   @Index," + Environment.NewLine +
                             "   @SubsidiaryAccountCode," + Environment.NewLine +
                             "   @DetailAccountCode," + Environment.NewLine +
                             "   @CostCenterAccountCode," + Environment.NewLine +
                             "   @ProjectAccountCode," + Environment.NewLine +
                             "   @DocumentNumber," + Environment.NewLine +
                             "   @Summary," + Environment.NewLine +
                             "   @Debit," + Environment.NewLine +
                             "   @Credit," + Environment.NewLine +
                             "   @TrackingCode," + Environment.NewLine +
                             "   @TrackingDate," + Environment.NewLine +
                             "   ''," + Environment.NewLine +
                             "   @ReferenceTable," + Environment.NewLine +
                             "   @ReferenceKey," + Environment.NewLine +
                             "   ''," + Environment.NewLine +
                             "   NULL," + Environment.NewLine +
                             "   NULL," + Environment.NewLine +
                             "   @CurrencyTypeCode," + Environment.NewLine +
                             "   @CurrencyDebit," + Environment.NewLine +
                             "   @CurrencyCredit";
            // DynamicParameters(entity) supplies all line properties by name, including
            // DocumentNumber set earlier through SetDocumentNumber.
            await _connectionContext.InsertAsync<DocumentItem>(sqlCommand, new DynamicParameters(entity), entity: entity);
        }

        /// <summary>
        /// Code is set from CurrentNumber to Number, which lets the document be renumbered. Lines
        /// are renumbered by UpdateAsync.
        /// </summary>
        private async Task UpdateHeaderAsync(Document entity, bool isNote = false)
        {
            // Only the listed columns change, so Gatee, IsSanadUpdated, CodeSanadMarja and the
            // issuer stay as they were. State changes go through the Update...StateAsync methods.
            var sqlCommand = $"UPDATE {(isNote ? "NoteSanad" : "TblSanad")}{Environment.NewLine}" +
                             $"SET {Environment.NewLine}" +
                             $"   Code = @Number,{Environment.NewLine}" +
                             $"   DailyCode = @DailyCode,{Environment.NewLine}" +
                             $"   AtfCode = @ReferenceCode,{Environment.NewLine}" +
                             $"   Doc_Name = @Summary,{Environment.NewLine}" +
                             $"   Doc_Date = @DateLocal,{Environment.NewLine}" +
                             $"   Doc_DateM = @Date{Environment.NewLine}" +
                             $"WHERE Code = @CurrentNumber AND SalMali = @FiscalYear";
            // An anonymous object limits the parameters to these eight values. DateLocal and Date
            // fill Doc_Date and Doc_DateM.
            var parameters = new
            {
                entity.Number, entity.CurrentNumber, entity.DailyCode, entity.ReferenceCode,
                entity.Summary, DateLocal = entity.DateLocal, entity.Date, entity.FiscalYear
            };

            // The entity is passed to the base update helper together with the parameters.
            await _connectionContext.UpdateAsync<Document>(sqlCommand, parameters, entity: entity);
        }

        /// <summary>
        /// Rewrites all editable columns of one line, found by line code, document number and year.
        /// </summary>
        private async Task UpdateItemAsync(DocumentItem item, bool isNote = false)
        {
            // The WHERE clause includes Sanad_No, so the line must already carry the document's
            // current number. UpdateAsync moves lines first and sets the number on the item before
            // calling this.
            var sqlCommand = $"UPDATE {(isNote ? "NoteDetail" : "TblDetail")}{Environment.NewLine}" +
                             $"SET{Environment.NewLine}" +
                             $"   Hasab_No = @DetailAccountCode,{Environment.NewLine}" +
                             $"   MHazineh_No = @CostCenterAccountCode,{Environment.NewLine}" +
                             $"   Project_No = @ProjectAccountCode,{Environment.NewLine}" +
                             $"   Moain_No = @SubsidiaryAccountCode,{Environment.NewLine}" +
                             $"   Bastankar = @Credit,{Environment.NewLine}" +
                             $"   Badahkar = @Debit,{Environment.NewLine}" +
                             $"   Summery = @Summary,{Environment.NewLine}" +
                             $"   ChkNo = @TrackingCode,{Environment.NewLine}" +
                             $"   ActiveDate = @TrackingDate,{Environment.NewLine}" +
                             $"   Radif = @Index,{Environment.NewLine}" +
                             $"   CodeArz = @CurrencyTypeCode,{Environment.NewLine}" +
                             $"   DebitCurrency = @CurrencyDebit,{Environment.NewLine}" +
                             $"   CreditCurrency = @CurrencyCredit{Environment.NewLine}" +
                             $"WHERE Code = @Code{Environment.NewLine}" +
                             $"   AND Sanad_No = @DocumentNumber{Environment.NewLine}" +
                             $"   AND SalMali = @FiscalYear";
            // The parameter list covers the thirteen columns plus the three keys. A column added
            // to the SET list needs a matching property here.
            var parameters = new
            {
                item.DetailAccountCode, item.CostCenterAccountCode, item.ProjectAccountCode, item.SubsidiaryAccountCode,
                item.Credit, item.Debit, item.Summary, item.TrackingCode, item.TrackingDate,
                item.Index, item.CurrencyTypeCode, item.CurrencyDebit, item.CurrencyCredit,
                item.DocumentNumber, item.FiscalYear, item.Code
            };

            // The item is passed along so the base helper can use it.
            await _connectionContext.UpdateAsync<DocumentItem>(sqlCommand, parameters, entity: item);
        }

        /// <summary>
        /// Deletes by code and by the owning document and year, so a code from another document
        /// deletes nothing.
        /// </summary>
        private async Task DeleteItemAsync(long itemCode, long documentNumber, short fiscalYear, bool isNote = false)
        {
            // isNote chooses NoteDetail or TblDetail.
            var sqlCommand = $"DELETE {(isNote ? "NoteDetail" : "TblDetail")} WHERE Code = @Code AND Sanad_No = @DocumentNumber AND SalMali = @FiscalYear";
            // Delete2Async<DocumentItem> runs the statement with these three parameters.
            await _connectionContext.Delete2Async<DocumentItem>(sqlCommand, new { Code = itemCode, DocumentNumber = documentNumber, FiscalYear = fiscalYear });
        }

        /// <summary>
        /// Returns the codes of all regular lines of one document, used by DeleteAsync.
        /// </summary>
        private async Task<IEnumerable<long>> GetItemCodesAsync(long number, short fiscalYear)
        {
            // Reads TblDetail only, so note lines are never listed.
            var sqlCommand = $"SELECT Code FROM TblDetail WHERE Sanad_No = {number} AND SalMali = {fiscalYear}";
            // An empty list means the document has no lines.
            return await _connectionContext.QueryAsync<long>(sqlCommand);
        }

        /// <summary>
        /// Header query for one document table. For a regular document, State is 4 when Gatee and
        /// IsSanadUpdated are both 1, and 3 when Gatee is 1 and IsSanadUpdated is 0. Everything
        /// else is 2, including Gatee 1 with IsSanadUpdated NULL. Notes are always 1.
        /// </summary>
        private string GetHeaderSql(bool isNote, long? number = null, short? fiscalYear = null)
        {
            // The year goes into both the totals subquery and the outer WHERE, while number
            // filters only the outer query. So the subquery totals every document of the year and
            // is joined by Code. A header with no lines gets NULL sums, and the INNER JOIN on
            // HS_SanadTypes drops headers whose type has no row there.
            return $"SELECT {Environment.NewLine}" +
                             $"   Number = T1.Code,{Environment.NewLine}" +
                             $"   FiscalYear = SalMali,{Environment.NewLine}" +
                             $"   AutoCode,{Environment.NewLine}" +
                             $"   Summary = Doc_name,{Environment.NewLine}" +
                             $"   ReferenceCode = AtfCode,{Environment.NewLine}" +
                             $"   SecondaryCode = FariiCode,{Environment.NewLine}" +
                             $"   DailyCode,{Environment.NewLine}" +
                             $"   IssuerUsername = SaderKonandeh,{Environment.NewLine}" +
                             $"   FinalizerUsername = TaiidKonandeh,{Environment.NewLine}" +
                             $"   Type = CodeSanadType,{Environment.NewLine}" +
                             $"   TypeName = T2.Name,{Environment.NewLine}" +
                             $"   State = {(isNote ? "1" : "CASE \r\n" +
                                                          "   WHEN Gatee = 1 AND IsSanadUpdated = 1 THEN 4\r\n" +
                                                          "   WHEN Gatee = 1 AND IsSanadUpdated = 0 THEN 3\r\n" +
                                                          "   ELSE 2\r\n" +
                                                          "END")},{Environment.NewLine}" +
                             $"   StateName = {(isNote ? "N'" + _translate.GetValue("یادداشت") + "'" : $"CASE \r\n" +
                                                                                                      $"   WHEN Gatee = 1 AND IsSanadUpdated = 1 THEN N'{_translate.GetValue("نهایی")}'{Environment.NewLine}" +
                                                                                                      $"   WHEN Gatee = 1 AND IsSanadUpdated = 0 THEN N'{_translate.GetValue("قطعی")}'{Environment.NewLine}" +
                                                                                                      $"   ELSE N'{_translate.GetValue("موقت")}'{Environment.NewLine}" +
                                                                                                      "END")},{Environment.NewLine}" +
                             $"   Date = Doc_DateM,{Environment.NewLine}" +
                             $"   RegDate = Reg_DateM,{Environment.NewLine}" +
                             $"   ReferenceDocumentCode = CodeSanadMarja,{Environment.NewLine}" +
                             $"   IssuerSystem = {Environment.NewLine}" +
                             $"       CASE {Environment.NewLine}" +
                             $"           WHEN LOWER(SystemSanad) = 'hesab' THEN 1{Environment.NewLine}" +
                             $"           WHEN LOWER(SystemSanad) = 'trs' THEN 2{Environment.NewLine}" +
                             $"           WHEN LOWER(SystemSanad) = 'hogug' THEN 4{Environment.NewLine}" +
                             $"           WHEN LOWER(SystemSanad) = 'anbar' THEN 3{Environment.NewLine}" +
                             $"           WHEN LOWER(SystemSanad) = 'sale' THEN 5{Environment.NewLine}" +
                             $"           WHEN LOWER(SystemSanad) = 'tolid' THEN 6{Environment.NewLine}" +
                             $"           WHEN LOWER(SystemSanad) = 'amval' THEN 7{Environment.NewLine}" +
                             $"           ELSE 0{Environment.NewLine}" +
                             $"       END,{Environment.NewLine}" +
                             $"   IssuerSystemName = {Environment.NewLine}" +
                             $"       CASE {Environment.NewLine}" +
                             $"           WHEN LOWER(SystemSanad) = 'hesab' THEN N'{_translate.GetValue("حسابداری")}'{Environment.NewLine}" +
                             $"           WHEN LOWER(SystemSanad) = 'trs' THEN N'{_translate.GetValue("دریافت و پرداخت")}'{Environment.NewLine}" +
                             $"           WHEN LOWER(SystemSanad) = 'hogug' THEN N'{_translate.GetValue("حقوق دستمزد")}'{Environment.NewLine}" +
                             $"           WHEN LOWER(SystemSanad) = 'anbar' THEN N'{_translate.GetValue("انبار")}'{Environment.NewLine}" +
                             $"           WHEN LOWER(SystemSanad) = 'sale' THEN N'{_translate.GetValue("خرید و فروش")}'{Environment.NewLine}" +
                             $"           WHEN LOWER(SystemSanad) = 'tolid' THEN N'{_translate.GetValue("تولید")}'{Environment.NewLine}" +
                             $"           WHEN LOWER(SystemSanad) = 'amval' THEN N'{_translate.GetValue("اموال")}'{Environment.NewLine}" +
                             $"           ELSE ''{Environment.NewLine}" +
                             $"       END,{Environment.NewLine}" +
                             $"   BranchCode = CodeOwnerShobeh,{Environment.NewLine}" +
                             $"   SumDebit,{Environment.NewLine}" +
                             $"   SumCredit,{Environment.NewLine}" +
                             $"   IsFinalized = T1.IsSanadUpdated,{Environment.NewLine}" +
                             $"   IsCertained = T1.Gatee{Environment.NewLine}" +
                             $"FROM {(isNote ? "NoteSanad" : "Tblsanad")} T1 WITH(NOLOCK)" + Environment.NewLine +
                             $"INNER JOIN HS_SanadTypes T2 ON T2.Code = T1.CodeSanadType" + Environment.NewLine +
                             $"LEFT JOIN ({Environment.NewLine}" +
                             $"   SELECT {Environment.NewLine}" +
                             $"       Number = Sanad_No,{Environment.NewLine}" +
                             $"       SumDebit = SUM(Badahkar),{Environment.NewLine}" +
                             $"       SumCredit = SUM(Bastankar) {Environment.NewLine}" +
                             $"   FROM {(isNote ? "V_NoteDetail" : "VTblDetail")}  WITH(NOLOCK){Environment.NewLine}" +
                             $"   WHERE SalMali = {fiscalYear}{Environment.NewLine}" +
                             $"   GROUP BY Sanad_No                                     " + Environment.NewLine +
                             $"   ){Environment.NewLine}" +
                             $"Tmp1 ON T1.Code = Tmp1.Number  " + Environment.NewLine +
                             $"WHERE SalMali = {fiscalYear} " + Environment.NewLine +
                             $"   {(number.HasValue ? $"AND T1.Code = {number}" : "")}" + Environment.NewLine +
                             $"   {(_branchCode.HasValue ? "AND CodeOwnerShobeh = " + _branchCode : "")}";
        }

        /// <summary>
        /// Lists regular and note document headers together. Note rows carry State 1, and regular
        /// rows carry 2, 3 or 4 from GetHeaderSql. All filters apply to the combined result.
        /// </summary>
        private string GetAllSql(DateTime? fromDate, DateTime? toDate, long? fromNumber, long? toNumber, DocumentState? state,
                                                                    bool? hasReferenceDocument = null, string selectionCriteria = null,
                                                                    AccDocumentType? type = null, bool? isNote = null, SystemModule? issuerSystem = null)
        {
            // UNION without ALL removes identical rows. A note and a regular document with the
            // same number differ in State, so both remain. Attachments join on SanadKey
            // 'Number;FiscalYear', example '15;3' for number 15 of year 3, and GroupName 'Hesab'
            // or 'HesabNote' depending on State. DocumentState.Intermediate selects State 3 or 4,
            // and any other state compares by its numeric value.
            var sqlCommand = "SELECT T.*,AttachmentCount FROM (" + Environment.NewLine +
                             GetHeaderSql(false, null, _fiscalYear) + Environment.NewLine +
                             "UNION " + Environment.NewLine +
                             GetHeaderSql(true, null, _fiscalYear) + Environment.NewLine +
                             ") T" + Environment.NewLine +
                             "LEFT JOIN (" + Environment.NewLine +
                             "   SELECT " + Environment.NewLine +
                             "       AttachmentCount = COUNT(ID)," + Environment.NewLine +
                             "       Sanadkey," + Environment.NewLine +
                             "       GroupName" + Environment.NewLine +
                             "   FROM Gn_Attachs " + Environment.NewLine +
                             "   WHERE GroupName = 'Hesab' OR GroupName = 'HesabNote' " + Environment.NewLine +
                             "   GROUP BY SanadKey, GroupName " + Environment.NewLine +
                             "   )At ON At.SanadKey = CAST(T.Number AS varchar) + ';' + CAST(T.FiscalYear AS varchar) " + Environment.NewLine +
                             "       AND At.GroupName = CASE WHEN State <> 1 THEN 'Hesab' ELSE 'HesabNote' END " + Environment.NewLine +
                             "WHERE 1=1" + Environment.NewLine +
                             $"{(fromDate.HasValue ? "AND Date >= " + fromDate.GetSystemDateToSql() : "")}" + Environment.NewLine +
                             $"{(toDate.HasValue ? "AND Date <= " + toDate.GetSystemDateToSql() : "")}" + Environment.NewLine +
                             $"{(fromNumber.HasValue ? $"AND Number >= {fromNumber}" : "")}" + Environment.NewLine +
                             $"{(toNumber.HasValue ? $"AND Number <= {toNumber}" : "")}" + Environment.NewLine +
                             $"{(state.HasValue ? state.Value == DocumentState.Intermediate ? "AND State in(3,4)" : $"AND State = {(int)state.Value}" : "")}" + Environment.NewLine +
                             $"{(hasReferenceDocument.HasValue && hasReferenceDocument.Value ? "AND ReferenceDocumentCode IS NOT NULL" : "")}" + Environment.NewLine +
                             $"{(hasReferenceDocument.HasValue && !hasReferenceDocument.Value ? "AND ReferenceDocumentCode IS NULL" : "")}" + Environment.NewLine +
                             $"{(selectionCriteria.IsNotEmpty() ? "AND CAST(Number as varchar(50)) + ',' + CAST(State as varchar(1)) IN (" + ToSqlValueList(selectionCriteria) + ")" : "")}" + Environment.NewLine +
                             $"{(type.HasValue ? $"AND Type={(int)type.Value}" : "")}" + Environment.NewLine +
                             $"{(isNote.HasValue ? isNote.Value ? "AND State = 1" : "AND State != 1" : "")}" + Environment.NewLine +
                             $"{(issuerSystem.HasValue ? $"AND IssuerSystem = {(int)issuerSystem.Value}" : "")}";

            // Returns the text. Filtering, paging and sorting are applied by the base class to it.
            return sqlCommand;
        }

        /// <summary>
        /// Builds the article (line item) query shared by most article reads. Each row is one line
        /// joined to its document header, its account hierarchy, its currency, the optional detail,
        /// project and cost-center accounts, the bank link and the reference document. Each row
        /// also carries how much of the line is already settled. The SQL always ends in "WHERE 1=1"
        /// plus at most one optional condition, so callers may append further "AND ..." text.
        /// GetArticlesBySettlementStateAsync does exactly that.
        /// </summary>
        private string GetArticlesSql(short? fromFiscalYear, short? toFiscalYear, DateTime? fromDate = null, DateTime? toDate = null,
                                      IEnumerable<AccDocumentType> types = null, IEnumerable<long> subsidiaryAccountCodes = null,
                                      SystemModule? subSystem = null, bool isNote = false, long? fromNumber = null, long? toNumber = null,
                                      long? groupAccountCode = null, long? ledgerAccountCode = null, long? subsidiaryAccountCode = null,
                                      long? detailAccountCode = null, long? costCenterAccountCode = null, long? projectAccountCode = null,
                                      long? referenceDocumentCode = null, long? currencyTypeCode = null, bool? hasReferenceDocument = null,
                                      bool? isFinalized = null, bool? hasBankDiscrepancyLink = null, bool? isSettled = null,
                                      DebitCreditType? debitCreditType = null, string selectionCriteria = null, string states = null, int? groupedCommercialBook = null)
        {
            // Stays empty when types is null, in which case the type condition is not written at
            // all.
            var typesValue = "";
            // Only a non-null list creates the IN clause.
            if (types is not null)
            {
                // An empty types list becomes -1 instead of an empty IN (), which would not parse.
                // Only rows whose type code is -1 can match it. A null list adds no type filter at
                // all.
                typesValue = types.Any() ? types.Select(x => (int)x).Join(",") : "-1";
            }

            // Fiscal years and numbers use equality when both bounds are equal and separate bounds
            // otherwise, so a null lower bound with an upper bound 5 gives only <= 5. states maps
            // "2" alone to Gatee 0 and "3" alone to 1; anything else, such as "2,3" or "4", gives
            // 0,1, and a NULL Gatee never matches. Example: a 1000 debit line settled for 400
            // gives RemainedAmount 600, which isSettled false keeps.
            var sqlCommand = $"SELECT {Environment.NewLine}" +
                             $"   T1.* ,{Environment.NewLine}" +
                             $"   SettledAmount = ISNULL(T2.SettledAmount,T3.SettledAmount),{Environment.NewLine}" +
                             $"   RemainedAmount = (T1.Debit + T1.Credit) - (ISNULL(T2.SettledAmount,0) + ISNULL(T3.SettledAmount,0)){Environment.NewLine}" +
                             $"FROM({Environment.NewLine}" +
                             $"   SELECT {Environment.NewLine}" +
                             $"       Dt.Code,{Environment.NewLine}" +
                             $"       [Index] = Dt.Radif,{Environment.NewLine}" +
                             $"       GroupAccountName = Gr.Name,{Environment.NewLine}" +
                             $"       GroupAccountCode = Gr.Code,{Environment.NewLine}" +
                             $"       LedgerAccountName = Ko.Name,{Environment.NewLine}" +
                             $"       LedgerAccountCode = Mo.CodeKol,{Environment.NewLine}" +
                             $"       SubsidiaryAccountName = Mo.Name,{Environment.NewLine}" +
                             $"       SubsidiaryAccountCode = Dt.Moain_No,{Environment.NewLine}" +
                             $"       DetailAccountName = Tf4.Name,{Environment.NewLine}" +
                             $"       DetailAccountLatinName = Tf4.LatinName,{Environment.NewLine}" +
                             $"       DetailAccountCode = Hasab_No,{Environment.NewLine}" +
                             $"       DetailAccountId = Tf4.ID,{Environment.NewLine}" +
                             $"       DetailAccountGroupCode = Tf4.CodeMoain,{Environment.NewLine}" +
                             $"       DetailAccountGroupName = Mo2.Name,{Environment.NewLine}" +
                             $"       ProjectAccountName = Tf5.Name,{Environment.NewLine}" +
                             $"       ProjectAccountLatinName = Tf5.LatinName,{Environment.NewLine}" +
                             $"       ProjectAccountCode = project_no,{Environment.NewLine}" +
                             $"       ProjectAccountId = Tf5.ID,{Environment.NewLine}" +
                             $"       CostCenterAccountName = Tf6.Name,{Environment.NewLine}" +
                             $"       CostCenterAccountLatinName = Tf6.LatinName,{Environment.NewLine}" +
                             $"       CostCenterAccountCode = Mhazineh_NO,{Environment.NewLine}" +
                             $"       CostCenterAccountId = Tf6.ID,{Environment.NewLine}" +
                             $"       Debit=Badahkar,{Environment.NewLine}" +
                             $"       Credit=Bastankar,{Environment.NewLine}" +
                             $"       CurrencyDebit = Dt.DebitCurrency,{Environment.NewLine}" +
                             $"       CurrencyCredit = Dt.CreditCurrency,{Environment.NewLine}" +
                             $"       CurrencyTypeName = Az.Name,{Environment.NewLine}" +
                             $"	    CurrencyTypeDecimalCount = Az.DecimalCount,{Environment.NewLine}" +
                             $"       CurrencyTypeCode = Dt.CodeArz,{Environment.NewLine}" +
                             $"       CurrencyRate = {Environment.NewLine}" +
                             $"           CASE {Environment.NewLine}" +
                             $"               WHEN (Dt.CreditCurrency+Dt.DebitCurrency) = 0 THEN 1 {Environment.NewLine}" +
                             $"               ELSE ROUND((Dt.Badahkar + Dt.Bastankar)/(Dt.CreditCurrency + Dt.DebitCurrency),{_baseDecimalCount}){Environment.NewLine}" +
                             $"           END,{Environment.NewLine}" +
                             $"       TrackingCode = Dt.ChkNo,{Environment.NewLine}" +
                             $"       TrackingDate = Dt.ActiveDate,{Environment.NewLine}" +
                             $"       Summary = Summery,{Environment.NewLine}" +
                             $"       DocumentNumber = Sn.Code,{Environment.NewLine}" +
                             $"       ReferenceDocumentNumber = {(groupedCommercialBook.ToInt(1) == 1 ? "AutoCode" : "Mj.CodeSanad")},{Environment.NewLine}" +
                             $"       DocumentAutoCode = Sn.AutoCode,{Environment.NewLine}" +
                             $"       DocumentReferenceCode = AtfCode,{Environment.NewLine}" +
                             $"       DocumentDailyCode = Sn.DailyCode,{Environment.NewLine}" +
                             $"       DocumentDate = Sn.Doc_DateM,{Environment.NewLine}" +
                             $"       DocumentSummary = Sn.Doc_name,{Environment.NewLine}" +
                             $"       DocumentTypeName = Ty.Name,{Environment.NewLine}" +
                             $"       ReferenceDocumentCode = Sn.CodeSanadMarja,{Environment.NewLine}" +
                             $"       IssuerUsername = Sn.SaderKonandeh,{Environment.NewLine}" +
                             $"       IssuerSystemName = {Environment.NewLine}" +
                             $"           CASE {Environment.NewLine}" +
                             $"               WHEN LOWER(SystemSanad) = 'hesab' THEN N'{_translate.GetValue("حسابداری")}'{Environment.NewLine}" +
                             $"               WHEN LOWER(SystemSanad) = 'trs' THEN N'{_translate.GetValue("دریافت و پرداخت")}'{Environment.NewLine}" +
                             $"               WHEN LOWER(SystemSanad) = 'hogug' THEN N'{_translate.GetValue("حقوق دستمزد")}'{Environment.NewLine}" +
                             $"               WHEN LOWER(SystemSanad) = 'anbar' THEN N'{_translate.GetValue("انبار")}'{Environment.NewLine}" +
                             $"               WHEN LOWER(SystemSanad) = 'sale' THEN N'{_translate.GetValue("خرید و فروش")}'{Environment.NewLine}" +
                             $"               WHEN LOWER(SystemSanad) = 'tolid' THEN N'{_translate.GetValue("تولید")}'{Environment.NewLine}" +
                             $"               ELSE ''{Environment.NewLine}" +
                             $"           END,{Environment.NewLine}" +
                             $"       IsCertained = {(isNote ? "0" : "Sn.Gatee")},{Environment.NewLine}" +
                             $"       IsNote = {(isNote ? "1" : "0")},{Environment.NewLine}" +
                             $"       IsFinalized = {(isNote ? "0" : "Sn.IsSanadUpdated")},{Environment.NewLine}" +
                             $"       BankDiscrepancyLinkCode = Li.CodeLink,{Environment.NewLine}" +
                             $"       FiscalYear = Sn.SalMali,{Environment.NewLine}" +
                             $"       CorrespondentGroupCode = Th.CodeGrp,{Environment.NewLine}" +
                             $"       CorrespondentGroupName = Thg.Name,{Environment.NewLine}" +
                             $"       ReferenceTbl = TempField1,{Environment.NewLine}" +
                             $"       ReferenceKey = TempField2,{Environment.NewLine}" +
                             $"       RegDate = Sn.Reg_DateM{Environment.NewLine}" +
                             $"    FROM {(isNote ? "NoteSanad" : "TblSanad")}  Sn WITH(NOLOCK){Environment.NewLine}" +
                             $"    INNER JOIN {(isNote ? "NoteDetail" : "TblDetail")}  Dt ON Dt.Sanad_No= Sn.Code AND Dt.SalMali=Sn.SalMali {Environment.NewLine}" +
                             $"    INNER JOIN Tblmoain Mo ON Mo.Code = Dt.Moain_No {Environment.NewLine}" +
                             $"    INNER JOIN Tblkol Ko ON Ko.Code = Mo.CodeKol{Environment.NewLine}" +
                             $"    INNER JOIN Hesab_Groups Gr ON Gr.Code = Ko.Code_Group {Environment.NewLine}" +
                             $"    INNER JOIN HS_Arzha Az ON Az.Code = Dt.CodeArz{Environment.NewLine}" +
                             $"    INNER JOIN HS_SanadTypes Ty ON Ty.Code = Sn.CodeSanadType{Environment.NewLine}" +
                             $"    LEFT JOIN Tbltafzili Tf4 ON Tf4.Code = Dt.Hasab_No {Environment.NewLine}" +
                             $"    LEFT JOIN Tbltafzili Tf5 ON Tf5.Code = Dt.Project_No {Environment.NewLine}" +
                             $"    LEFT JOIN Tbltafzili Tf6 ON Tf6.Code = Dt.Mhazineh_NO {Environment.NewLine}" +
                             $"    LEFT JOIN Hs_LinkConfilict Li ON Li.Link_Daftar = Dt.Code {Environment.NewLine}" +
                             $"    LEFT JOIN (Select Code,CodeSanad From Hs_sanadMarja)Mj ON Mj.Code = Sn.CodeSanadMarja{Environment.NewLine}" +
                             $"    LEFT JOIN TarafH Th ON Th.Hesab_No = Dt.Hasab_No{Environment.NewLine}" +
                             $"    LEFT JOIN Th_TarafHGroups Thg ON Thg.Code = Th.CodeGrp{Environment.NewLine}" +
                             $"    LEFT JOIN Tblmoain Mo2 ON Mo2.Code = Tf4.CodeMoain{Environment.NewLine}" +
                             $"    WHERE 1=1{Environment.NewLine}" +
                             $"       {(fromFiscalYear.HasValue && fromFiscalYear == toFiscalYear ? $"AND SN.SalMali = {fromFiscalYear}" : "")}{Environment.NewLine}" +
                             $"       {(fromFiscalYear.HasValue && fromFiscalYear != toFiscalYear ? $"AND SN.SalMali >= {fromFiscalYear}" : "")}{Environment.NewLine}" +
                             $"       {(toFiscalYear.HasValue && fromFiscalYear != toFiscalYear ? $"AND SN.SalMali <= {toFiscalYear}" : "")}{Environment.NewLine}" +
                             $"       {(types is not null ? $"AND CodeSanadType IN ({typesValue})" : "")}{Environment.NewLine}" +
                             $"       {(states is not null ? $"AND Gatee IN ({(states.Split(",").Contains("2") && !states.Split(",").Contains("3") ? "0" : states.Split(",").Contains("3") && !states.Split(",").Contains("2") ? "1" : "0,1")})" : "")}{Environment.NewLine}" +
                             $"       {(subSystem.HasValue ? "AND SystemSanad = N'" + GetSystemName(subSystem.Value) + "'" : "")}{Environment.NewLine}" +
                             $"       {(fromNumber.HasValue && fromNumber == toNumber ? $"AND Sn.Code = {fromNumber}" : "")}{Environment.NewLine}" +
                             $"       {(fromNumber.HasValue && fromNumber != toNumber ? $"AND Sn.Code >= {fromNumber}" : "")}{Environment.NewLine}" +
                             $"       {(toNumber.HasValue && fromNumber != toNumber ? $"AND Sn.Code <= {toNumber}" : "")}{Environment.NewLine}" +
                             $"       {(fromDate.HasValue ? "AND CAST(Sn.Doc_DateM as date) >= " + fromDate.GetSystemDateToSql() : "")}{Environment.NewLine}" +
                             $"       {(toDate.HasValue ? "AND CAST(Sn.Doc_DateM as date) <= " + toDate.GetSystemDateToSql() : "")}{Environment.NewLine}" +
                             $"       {(groupAccountCode.HasValue ? $"AND Gr.Code = {groupAccountCode}" : "")}{Environment.NewLine}" +
                             $"       {(ledgerAccountCode.HasValue ? $"AND Mo.CodeKol = {ledgerAccountCode}" : "")}{Environment.NewLine}" +
                             $"       {(subsidiaryAccountCode.HasValue ? $"AND Dt.Moain_No = {subsidiaryAccountCode}" : "")}{Environment.NewLine}" +
                             $"       {(detailAccountCode.HasValue ? $"AND Hasab_No = {detailAccountCode}" : "")}{Environment.NewLine}" +
                             $"       {(costCenterAccountCode.HasValue ? $"AND Mhazineh_NO = {costCenterAccountCode}" : "")}{Environment.NewLine}" +
                             $"       {(projectAccountCode.HasValue ? $"AND project_no = {projectAccountCode}" : "")}{Environment.NewLine}" +
                             $"       {(referenceDocumentCode.HasValue ? $"AND Sn.CodeSanadMarja = {referenceDocumentCode}" : "")}{Environment.NewLine}" +
                             $"       {(hasReferenceDocument.HasValue ? (hasReferenceDocument.Value ? "AND Sn.CodeSanadMarja IS NOT NULL" : "AND Sn.CodeSanadMarja IS NULL") : "")}{Environment.NewLine}" +
                             $"       {(currencyTypeCode.HasValue ? $"AND Dt.CodeArz={currencyTypeCode}" : "")}{Environment.NewLine}" +
                             $"       {(isFinalized.HasValue ? $"AND Sn.IsSanadUpdated = {isFinalized.ToInt()}" : "")}{Environment.NewLine}" +
                             $"       {(hasBankDiscrepancyLink.HasValue && hasBankDiscrepancyLink.Value ? "AND Li.CodeLink IS NOT NULL" : "")}{Environment.NewLine}" +
                             $"       {(hasBankDiscrepancyLink.HasValue && !hasBankDiscrepancyLink.Value ? "AND Li.CodeLink IS NULL" : "")}{Environment.NewLine}" +
                             $"       {(selectionCriteria.IsNotEmpty() ? $"AND Dt.Code IN ({ToSqlValueList(selectionCriteria)})" : "")}{Environment.NewLine}" +
                             $"       {(debitCreditType.HasValue && debitCreditType == DebitCreditType.Debit ? "AND Badahkar > 0" : "")}{Environment.NewLine}" +
                             $"       {(debitCreditType.HasValue && debitCreditType == DebitCreditType.Credit ? "AND Bastankar > 0" : "")}{Environment.NewLine}" +
                             $"       {(subsidiaryAccountCodes != null ? "AND Dt.Moain_No IN(" + subsidiaryAccountCodes.Join(",") + ")" : "")}{Environment.NewLine}" +
                             $"       {(_branchCode.HasValue ? $"AND SN.CodeOwnerShobeh = {_branchCode}" : "")}{Environment.NewLine}" +
                             $") T1{Environment.NewLine}" +
                             $"LEFT JOIN ({Environment.NewLine}" +
                             $"   SELECT {Environment.NewLine}" +
                             $"       DebitItemCode = ArtiklBed,{Environment.NewLine}" +
                             $"       SettledAmount = SUM(MablaghPass)               {Environment.NewLine}" +
                             $"   FROM Hs_ArtiklPassed              {Environment.NewLine}" +
                             $"GROUP BY ArtiklBed {Environment.NewLine}" +
                             $") T2 ON T1.Code = T2.DebitItemCode{Environment.NewLine}" +
                             $"LEFT JOIN ({Environment.NewLine}" +
                             $"   SELECT {Environment.NewLine}" +
                             $"       CreditItemCode = ArtiklBes,{Environment.NewLine}" +
                             $"       SettledAmount = SUM(MablaghPass)               {Environment.NewLine}" +
                             $"   FROM Hs_ArtiklPassed              {Environment.NewLine}" +
                             $"GROUP BY ArtiklBes{Environment.NewLine}" +
                             $") T3 ON T1.Code = T3.CreditItemCode{Environment.NewLine}" +
                             $"WHERE 1=1{Environment.NewLine}" +
                             $"{(isSettled.HasValue ? "AND (T1.Debit + T1.Credit) - (ISNULL(T2.SettledAmount,0) + ISNULL(T3.SettledAmount,0)) " + (isSettled.Value ? "= 0" : "> 0") : "")}";

            // The text is returned unparameterized. Callers wrap it, union it or append AND
            // conditions.
            return sqlCommand;
        }

        /// <summary>
        /// Builds the single summary row that comes before an article listing. It totals all
        /// matching lines dated before fromDate. It has no GROUP BY, so it always returns exactly
        /// one row. When no line matches, the sums come back NULL instead of the row being dropped.
        /// </summary>
        private string GetPreviousBalanceSql(short? fromFiscalYear, short? toFiscalYear, DateTime? fromDate = null,
                                             IEnumerable<AccDocumentType> types = null, IEnumerable<long> subsidiaryAccountCodes = null,
                                             SystemModule? subSystem = null, long? fromNumber = null, long? toNumber = null, long? groupAccountCode = null,
                                             long? ledgerAccountCode = null, long? subsidiaryAccountCode = null, long? detailAccountCode = null,
                                             long? costCenterAccountCode = null, long? projectAccountCode = null, long? referenceDocumentCode = null,
                                             long? currencyTypeCode = null, bool? hasReferenceDocument = null, bool? isFinalized = null,
                                             bool? hasBankDiscrepancyLink = null, bool? isSettled = null,
                                             DebitCreditType? debitCreditType = null, string selectionCriteria = null, string states = null)
        {
            // Same rule as GetArticlesSql: a null list writes no type condition.
            var typesValue = "";
            // An empty list maps to -1 below, so the IN clause still parses.
            if (types is not null)
            {
                // Example: types Normal and another type give their enum integers joined with
                // commas.
                typesValue = types.Any() ? types.Select(x => (int)x).Join(",") : "-1";
            }

            // Every column GetArticlesSql returns has a placeholder here, in the same order, so
            // the UNION ALL in GetArticlesAsync lines up. A column added there must be added here
            // at the same position.
            var sqlCommand = "SELECT " + Environment.NewLine +
                             "   Code = null," + Environment.NewLine +
                             "   [Index] = null," + Environment.NewLine +
                             "   GroupAccountName = null," + Environment.NewLine +
                             "   GroupAccountCode = null," + Environment.NewLine +
                             "   LedgerAccountName = null," + Environment.NewLine +
                             "   LedgerAccountCode = null," + Environment.NewLine +
                             "   SubsidiaryAccountName = null," + Environment.NewLine +
                             "   SubsidiaryAccountCode = null," + Environment.NewLine +
                             "   DetailAccountName = null," + Environment.NewLine +
                             "   DetailAccountLatinName = null," + Environment.NewLine +
                             "   DetailAccountCode = null," + Environment.NewLine +
                             "   DetailAccountId = null," + Environment.NewLine +
                             "   DetailAccountGroupCode = null," + Environment.NewLine +
                             "   DetailAccountGroupName = null," + Environment.NewLine +
                             "   ProjectAccountName = null," + Environment.NewLine +
                             "   ProjectAccountLatinName = null," + Environment.NewLine +
                             "   ProjectAccountCode = null," + Environment.NewLine +
                             "   ProjectAccountId = null," + Environment.NewLine +
                             "   CostCenterAccountName = null," + Environment.NewLine +
                             "   CostCenterAccountLatinName = null," + Environment.NewLine +
                             "   CostCenterAccountCode = null," + Environment.NewLine +
                             "   CostCenterAccountId = null," + Environment.NewLine +
                             "   Debit=SUM(ISNULL(Badahkar,0))," + Environment.NewLine +
                             "   Credit=SUM(ISNULL(Bastankar,0))," + Environment.NewLine +
                             "   CurrencyDebit = SUM(ISNULL(Dt.DebitCurrency,0))," + Environment.NewLine +
                             "   CurrencyCredit = SUM(ISNULL(Dt.CreditCurrency,0))," + Environment.NewLine +
                             "   CurrencyTypeName = null," + Environment.NewLine +
                             "	CurrencyTypeDecimalCount = null,"  + Environment.NewLine +
                             "   CurrencyTypeCode = null," + Environment.NewLine +
                             "   CurrencyRate = null," + Environment.NewLine +
                             "   TrackingCode = null," + Environment.NewLine +
                             "   TrackingDate = null," + Environment.NewLine +
                             $"   Summary = N'{_translate.GetValue("مانده از قبل")}'," + Environment.NewLine +
                             "   DocumentNumber = null," + Environment.NewLine +
                             "   ReferenceDocumentNumber = null," + Environment.NewLine +
                             "   DocumentAutoCode = null," + Environment.NewLine +
                             "   DocumentReferenceCode = null," + Environment.NewLine +
                             "   DocumentDailyCode = null," + Environment.NewLine +
                             "   DocumentDate = null," + Environment.NewLine +
                             "   DocumentSummary = null," + Environment.NewLine +
                             "   DocumentTypeName = null," + Environment.NewLine +
                             "   ReferenceDocumentCode = null," + Environment.NewLine +
                             "   IssuerUsername = null," + Environment.NewLine +
                             "   IssuerSystemName = null," + Environment.NewLine +
                             "   IsCertained = null," + Environment.NewLine +
                             "   IsNote = null," + Environment.NewLine +
                             "   IsFinalized = null ," + Environment.NewLine +
                             "   BankDiscrepancyLinkCode = null," + Environment.NewLine +
                             "   FiscalYear = null," + Environment.NewLine +
                             "   CorrespondentGroupCode = null," + Environment.NewLine +
                             "   CorrespondentGroupName = null," + Environment.NewLine +
                             "   ReferenceTbl = null," + Environment.NewLine +
                             "   ReferenceKey = null," + Environment.NewLine +
                             "   RegDate = null," + Environment.NewLine +
                             "   SettledAmount = null," + Environment.NewLine +
                             "   RemainedAmount = null" + Environment.NewLine +
                             "FROM TblSanad Sn WITH(NOLOCK)" + Environment.NewLine +
                             "INNER JOIN TblDetail  Dt ON Dt.Sanad_No= Sn.Code AND Dt.SalMali=Sn.SalMali " + Environment.NewLine +
                             "INNER JOIN Tblmoain Mo ON Mo.Code = Dt.Moain_No " + Environment.NewLine +
                             "INNER JOIN Tblkol Ko ON Ko.Code = Mo.CodeKol" + Environment.NewLine +
                             "INNER JOIN Hesab_Groups Gr ON Gr.Code = Ko.Code_Group " + Environment.NewLine +
                             "INNER JOIN HS_Arzha Az ON Az.Code = Dt.CodeArz" + Environment.NewLine +
                             "INNER JOIN HS_SanadTypes Ty ON Ty.Code = Sn.CodeSanadType" + Environment.NewLine +
                             "LEFT JOIN Tbltafzili Tf4 ON Tf4.Code = Dt.Hasab_No " + Environment.NewLine +
                             "LEFT JOIN Tbltafzili Tf5 ON Tf5.Code = Dt.Project_No " + Environment.NewLine +
                             "LEFT JOIN Tbltafzili Tf6 ON Tf6.Code = Dt.Mhazineh_NO " + Environment.NewLine +
                             "LEFT JOIN Hs_LinkConfilict Li ON Li.Link_Daftar = Dt.Code " + Environment.NewLine +
                             "WHERE 1=1" + Environment.NewLine +
                             $"   AND CAST(Sn.Doc_DateM as date) < {fromDate.GetSystemDateToSql()}" + Environment.NewLine +
                             $"   {(fromFiscalYear.HasValue && fromFiscalYear == toFiscalYear ? $"AND SN.SalMali = {fromFiscalYear}" : "")}" + Environment.NewLine +
                             $"   {(fromFiscalYear.HasValue && fromFiscalYear != toFiscalYear ? $"AND SN.SalMali >= {fromFiscalYear}" : "")}" + Environment.NewLine +
                             $"   {(toFiscalYear.HasValue && fromFiscalYear != toFiscalYear ? $"AND SN.SalMali <= {toFiscalYear}" : "")}" + Environment.NewLine +
                             $"   {(types is not null ? "AND CodeSanadType IN (" + typesValue + ")" : "")}" + Environment.NewLine +
                             $"   {(states is not null ? $"AND Gatee IN ({(states.Split(",").Contains("2") && !states.Split(",").Contains("3") ? "0" : states.Split(",").Contains("3") && !states.Split(",").Contains("2") ? "1" : "0,1")})" : "")}{Environment.NewLine}" +
                             $"   {(subSystem.HasValue ? "AND SystemSanad = N'" + GetSystemName(subSystem.Value) + "'" : "")}" + Environment.NewLine +
                             $"   {(fromNumber.HasValue && fromNumber == toNumber ? $"AND Sn.Code = {fromNumber}" : "")}" + Environment.NewLine +
                             $"   {(fromNumber.HasValue && fromNumber != toNumber ? $"AND Sn.Code >= {fromNumber}" : "")}" + Environment.NewLine +
                             $"   {(toNumber.HasValue && fromNumber != toNumber ? $"AND Sn.Code <= {toNumber}" : "")}" + Environment.NewLine +
                             $"   {(groupAccountCode.HasValue ? $"AND Gr.Code = {groupAccountCode}" : "")}" + Environment.NewLine +
                             $"   {(ledgerAccountCode.HasValue ? $"AND Mo.CodeKol = {ledgerAccountCode}" : "")}" + Environment.NewLine +
                             $"   {(subsidiaryAccountCode.HasValue ? $"AND Moain_No = {subsidiaryAccountCode}" : "")}" + Environment.NewLine +
                             $"   {(detailAccountCode.HasValue ? $"AND Hasab_No = {detailAccountCode}" : "")}" + Environment.NewLine +
                             $"   {(costCenterAccountCode.HasValue ? $"AND Mhazineh_NO = {costCenterAccountCode}" : "")}" + Environment.NewLine +
                             $"   {(projectAccountCode.HasValue ? $"AND project_no = {projectAccountCode}" : "")}" + Environment.NewLine +
                             $"   {(referenceDocumentCode.HasValue ? $"AND Sn.CodeSanadMarja = {referenceDocumentCode}" : "")}" + Environment.NewLine +
                             $"   {(hasReferenceDocument.HasValue ? (hasReferenceDocument.Value ? "AND Sn.CodeSanadMarja IS NOT NULL" : "AND Sn.CodeSanadMarja IS NULL") : "")}" + Environment.NewLine +
                             $"   {(currencyTypeCode.HasValue ? $"AND Dt.CodeArz={currencyTypeCode}" : "")}" + Environment.NewLine +
                             $"   {(isFinalized.HasValue ? $"AND Sn.IsSanadUpdated = {isFinalized.ToInt()}" : "")}" + Environment.NewLine +
                             $"   {(hasBankDiscrepancyLink.HasValue && hasBankDiscrepancyLink.Value ? "AND Li.CodeLink IS NOT NULL" : "")}" + Environment.NewLine +
                             $"   {(hasBankDiscrepancyLink.HasValue && !hasBankDiscrepancyLink.Value ? "AND Li.CodeLink IS NULL" : "")}" + Environment.NewLine +
                             $"   {(selectionCriteria.IsNotEmpty() ? $"AND Dt.Code IN ({ToSqlValueList(selectionCriteria)})" : "")}" + Environment.NewLine +
                             $"   {(debitCreditType.HasValue && debitCreditType == DebitCreditType.Debit ? "AND Badahkar > 0" : "")}" + Environment.NewLine +
                             $"   {(debitCreditType.HasValue && debitCreditType == DebitCreditType.Credit ? "AND Bastankar > 0" : "")}" + Environment.NewLine +
                             $"   {(subsidiaryAccountCodes != null ? "AND Dt.Moain_No IN(" + subsidiaryAccountCodes.Join(",") + ")" : "")}" + Environment.NewLine +
                             $"   {(_branchCode.HasValue ? $"AND SN.CodeOwnerShobeh = {_branchCode}" : "")}";

            // It reads TblSanad and TblDetail only and skips the reference, correspondent and
            // detail-group joins, since those columns are NULL placeholders here. The lower date
            // bound is strict, so documents dated fromDate itself belong to the listing and not to
            // this row.
            return sqlCommand;
        }

        /// <summary>
        /// Builds the turnover query shared by GetAccountTurnoverAsync and its footer. It groups
        /// lines by year and account combination and then joins the account names.
        /// </summary>
        private string GetAccountTurnoverSql(short? fiscalYear, long? subsidiaryAccountCode = null, DateTime? fromDate = null, DateTime? toDate = null, long? fromNumber = null, long? toNumber = null, bool? hasTurnover = null)
        {
            // The GROUP BY includes the year, so a null fiscalYear gives one row per year for each
            // combination. Example: debit 200 and credit 500 give CreditBalance 300 and
            // DebitBalance 0. hasTurnover true drops lines whose debit and credit are both zero or
            // NULL before grouping.
            var sqlCommand = $"SELECT GroupAccountName = Gr.Name{Environment.NewLine}" +
                             "      ,GroupAccountCode = Gr.Code" + Environment.NewLine +
                             "      ,LedgerAccountName = KO.Name " + Environment.NewLine +
                             "      ,LedgerAccountCode = MO.CodeKol" + Environment.NewLine +
                             "      ,SubsidiaryAccountName = MO.Name" + Environment.NewLine +
                             "      ,SubsidiaryAccountCode = T.Moain_No" + Environment.NewLine +
                             "      ,DetailAccountName = TF4.Name" + Environment.NewLine +
                             "      ,DetailAccountLatinName = TF4.LatinName" + Environment.NewLine +
                             "      ,DetailAccountCode = T.Hasab_No" + Environment.NewLine +
                             "      ,DetailAccountId = TF4.id" + Environment.NewLine +
                             "      ,ProjectAccountName = TF5.Name" + Environment.NewLine +
                             "      ,ProjectAccountLatinName = TF5.LatinName" + Environment.NewLine +
                             "      ,ProjectAccountCode = T.Project_No" + Environment.NewLine +
                             "      ,ProjectAccountId = TF5.id"+Environment.NewLine+
                             "      ,CostCenterAccountName = TF6.Name" + Environment.NewLine +
                             "      ,CostCenterAccountLatinName = TF6.LatinName" + Environment.NewLine +
                             "      ,CostCenterAccountCode = T.Mhazineh_NO" + Environment.NewLine +
                             "      ,CostCenterAccountId = TF6.id" + Environment.NewLine +
                             "      ,DebitBalance" + Environment.NewLine +
                             "      ,CreditBalance" + Environment.NewLine +
                             "      ,DebitTurnover" + Environment.NewLine +
                             "      ,CreditTurnover" + Environment.NewLine +
                             $"FROM ({Environment.NewLine}" +
                             $"   SELECT {Environment.NewLine}" +
                             $"       Year = SN.SalMali,{Environment.NewLine}" +
                             $"       Moain_No,{Environment.NewLine}" +
                             $"       Hasab_No,{Environment.NewLine}" +
                             $"       Project_No,{Environment.NewLine}" +
                             $"       Mhazineh_NO,{Environment.NewLine}" +
                             $"       DebitTurnover = SUM(Badahkar),{Environment.NewLine}" +
                             $"       CreditTurnover = SUM(Bastankar),{Environment.NewLine}" +
                             $"       DebitBalance = CASE WHEN SUM(Badahkar)-SUM(Bastankar) > 0 THEN SUM(Badahkar)-SUM(Bastankar) ELSE 0 END,{Environment.NewLine}" +
                             $"       CreditBalance = CASE WHEN SUM(Badahkar)-SUM(Bastankar) < 0  THEN SUM(Bastankar)-SUM(Badahkar) ELSE 0 END{Environment.NewLine}" +
                             $"   FROM TblDetail DT{Environment.NewLine}" +
                             $"   INNER JOIN TblSanad SN ON SN.Code = DT.Sanad_no AND SN.Salmali = DT.Salmali {Environment.NewLine}" +
                             $"   WHERE 1=1{Environment.NewLine}" +
                             $"       {(fiscalYear.HasValue ? $"AND SN.SalMali = {fiscalYear}" : "")}{Environment.NewLine}" +
                             $"       {(subsidiaryAccountCode.HasValue ? $"AND Moain_No = {subsidiaryAccountCode}" : "")}{Environment.NewLine}" +
                             $"       {(fromDate.HasValue ? "AND CAST(Doc_DateM as date) >= " + fromDate.GetSystemDateToSql() : "")}{Environment.NewLine}" +
                             $"       {(toDate.HasValue ? "AND CAST(Doc_DateM as date) <= " + toDate.GetSystemDateToSql() : "")}{Environment.NewLine}" +
                             $"       {(fromNumber.HasValue ? $"AND Sanad_no >= {fromNumber}" : "")}{Environment.NewLine}" +
                             $"       {(toNumber.HasValue ? $"AND Sanad_no <= {toNumber}" : "")}{Environment.NewLine}" +
                             $"       {(hasTurnover.ToBool() ? "AND ISNULL(Badahkar,0) + ISNULL(Bastankar,0) > 0  " : "")}{Environment.NewLine}" +
                             $"       {(_branchCode.ToLong() > 0 ? $"AND SN.CodeOwnerShobeh = {_branchCode}" : "")}{Environment.NewLine}" +
                             $"   GROUP BY SN.SalMali,Moain_No,Hasab_No,Project_No,Mhazineh_NO{Environment.NewLine}" +
                             $"   ){Environment.NewLine}" +
                             $"T {Environment.NewLine}" +
                             $"INNER JOIN Tblmoain MO ON MO.Code = T.Moain_No {Environment.NewLine}" +
                             $"INNER JOIN Tblkol KO ON KO.Code = MO.CodeKol {Environment.NewLine}" +
                             $"INNER JOIN Hesab_Groups GR ON GR.Code = KO.Code_Group {Environment.NewLine}" +
                             $"LEFT JOIN Tbltafzili TF4 ON TF4.Code = T.Hasab_No {Environment.NewLine}" +
                             $"LEFT JOIN Tbltafzili TF5 ON TF5.Code = T.Project_No {Environment.NewLine}" +
                             $"LEFT JOIN Tbltafzili TF6 ON TF6.Code = T.Mhazineh_NO ";
            // The text is returned for the caller to run with paging or a footer.
            return sqlCommand;
        }

        /// <summary>
        /// Turns a comma-separated list of SQL literals into a list that is put straight into an IN
        /// (...) clause. It accepts only integers and quoted text, and every value is rebuilt, so
        /// nothing from the input reaches the SQL unchanged. Example: the input 12, 'a''b', N'x'
        /// becomes 12,'a''b',N'x'. Input that is empty or holds only whitespace and commas returns
        /// an empty string.
        /// </summary>
        private static string ToSqlValueList(string values)
        {
            // Collects each rebuilt literal. They are joined with commas at the end.
            var items = new List<string>();
            // The cursor into values. Each branch below leaves it just past the value it has read.
            var i = 0;
            // Example: the input '42,1', '7,0' from GetAllStateArticlesAsync yields the two items
            // '42,1' and '7,0', because the commas inside quotes belong to the text.
            while (i < values.Length)
            {
                // The first character of a value decides whether it is read as quoted text or as a
                // number.
                var c = values[i];
                // Separators and whitespace between values are skipped, so repeated commas produce
                // no empty items.
                if (char.IsWhiteSpace(c) || c == ',')
                {
                    // Moves past one separator character.
                    i++;
                    // Goes back to the loop test, which ends the scan when the input is used up.
                    continue;
                }

                // An N or n counts as a Unicode prefix only when a quote follows it. Anywhere else
                // it falls through to the number branch, where long.Parse rejects it.
                var isUnicode = (c == 'N' || c == 'n') && i + 1 < values.Length && values[i + 1] == '\'';
                // Quoted text and N-prefixed text share this branch. The flag decides the prefix
                // written back.
                if (c == '\'' || isUnicode)
                {
                    // Skips the opening quote, plus the N prefix when there is one, so the loop
                    // starts on the first character of the text.
                    i += isUnicode ? 2 : 1;
                    // Holds the decoded text without its quotes, so it can be escaped again on
                    // output.
                    var text = new StringBuilder();
                    // Reads until the closing quote. The only exits are the break below or the
                    // exception.
                    while (true)
                    {
                        // A quoted value with no closing quote throws FormatException rather than
                        // producing a partial list.
                        if (i >= values.Length)
                            throw new FormatException();
                        // A quote either ends the text or begins an escaped pair.
                        if (values[i] == '\'')
                        {
                            // Two quotes in a row are an escaped quote inside the text, not its
                            // end. So 'a''b' yields the text a'b.
                            if (i + 1 < values.Length && values[i + 1] == '\'')
                            {
                                // The pair stands for one quote character in the decoded text.
                                text.Append('\'');
                                // Skips both quotes of the pair.
                                i += 2;
                                // Continues reading inside the same literal.
                                continue;
                            }
                            // Steps past the closing quote so the outer loop resumes after it.
                            i++;
                            // Ends this literal. Whatever follows is read as separators or the
                            // next value.
                            break;
                        }
                        // Any other character, commas included, becomes part of the text.
                        text.Append(values[i++]);
                    }
                    // The text is escaped again after decoding, so each value stays inside its own
                    // literal. The N prefix is kept when the input had it.
                    items.Add((isUnicode ? "N'" : "'") + text.ToString().Replace("'", "''") + "'");
                }
                else
                {
                    // A bare value runs up to the next comma or to the end of the input.
                    var end = values.IndexOf(',', i);
                    // No further comma means the value runs to the end of the input.
                    if (end < 0)
                        end = values.Length;
                    // Parsing with the invariant culture means only a plain integer in long range
                    // gets through. Anything else throws FormatException or OverflowException. The
                    // value is printed again from the parsed number, so " 007 " becomes 7.
                    var number = long.Parse(values.Substring(i, end - i).Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture);
                    // Printed back from the parsed number, so signs and leading zeros are
                    // normalized. Example: -05 becomes -5.
                    items.Add(number.ToString(CultureInfo.InvariantCulture));
                    // Resumes at the comma, which the separator branch then skips.
                    i = end;
                }
            }

            // Example: the items 12 and 'x' give 12,'x'. When there are no items the result is an
            // empty string.
            return string.Join(",", items);
        }

        #endregion
    }
}
