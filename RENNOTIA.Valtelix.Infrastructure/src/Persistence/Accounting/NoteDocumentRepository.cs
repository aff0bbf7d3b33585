/*
 * Stores note documents as one header row in NoteSanad plus article rows in NoteDetail, both keyed
 * by document number (Sanad_No or Code) and fiscal year (SalMali), through the connection context
 * inherited from GenericRepository. Inserts run stored procedures, first for the header and then
 * for each item once it carries the header's number and year. Updates rewrite the header, move
 * detail rows to a changed number, then compare stored rows with the entity's items to decide
 * which to update, delete or insert. Deletion removes the items before the header, and the read
 * methods return a header with its totals or the next free numbers for a fiscal year.
 */
using Dapper;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Accounting;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.Article;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.Document;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Domain.Entities.Accounting.NoteDocumentAggregate;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.Accounting;

internal sealed class NoteDocumentRepository : GenericRepository, INoteDocumentRepository
{
    #region Fields

    /// <summary>
    /// Supplies the login info whose branch code, when present, narrows GetHeaderAsync to that
    /// branch.
    /// </summary>
    private readonly ITokenHelper _tokenHelper;
    /// <summary>
    /// Translates the labels that GetHeaderAsync embeds in its SQL as N'' literals.
    /// </summary>
    private readonly ITranslate _translate;

    #endregion

    #region Constructors

    public NoteDocumentRepository(IConnectionContext connectionContext,
                                  ITokenHelper tokenHelper,
                                  ITranslate translate) : base(connectionContext)
    {
        _tokenHelper = tokenHelper;
        _translate = translate;
    }

    #endregion

    #region INoteDocumentRepository Implementation (Public Methods)

    /// <summary>
    /// The header goes in first. Each item is then stamped with the header's Number and FiscalYear
    /// before its own insert, so every detail row points at the new header.
    /// </summary>
    public async Task InsertAsync(NoteDocument entity)
    {
        await InsertHeaderAsync(entity);

        // A null or empty item list leaves just the header row.
        if (entity.Items != null && entity.Items.Count > 0)
        {
            foreach (var item in entity.Items)
            {
                item.SetDocumentNumber(entity.Number, entity.FiscalYear);
                await InsertItemAsync(item);
            }
        }
    }

    /// <summary>
    /// Steps run in a fixed order: header, renumbering, reading stored rows, then updates,
    /// deletions and inserts. The SELECT relies on the rows already being under the new number.
    /// </summary>
    public async Task UpdateAsync(NoteDocument entity)
    {
        await UpdateHeaderAsync(entity);
        // When the number changed, detail rows still sit under the old one. For example, with
        // CurrentNumber 15 and Number 20, the header row 15 has just become 20, and this moves
        // NoteDetail rows with Sanad_No 15 in the same year to 20.
        if (entity.Number != entity.CurrentNumber)
        {
            var renumberQuery = /*lang=sql*/
            """
            UPDATE NoteDetail
            SET Sanad_No = @Number
            WHERE Sanad_No = @CurrentNumber AND SalMali = @FiscalYear
            """;
            // Runs an UPDATE through ExecuteScalarAsync; the returned value is ignored.
            await _connectionContext.ExecuteScalarAsync<long>(renumberQuery, new { entity.Number, entity.CurrentNumber, entity.FiscalYear });
        }
        var query = /*lang=sql*/
        $"""
        SELECT 
           Code,
           DetailAccountCode = Hasab_No,
           CostCenterAccountCode = MHazineh_No,
           ProjectAccountCode = Project_No,
           SubsidiaryAccountCode = Moain_No,
           Credit = Bastankar,
           Debit = Badahkar,
           Summary = Summery,
           TrackingCode = ChkNo,
           TrackingDate = ActiveDate,
           [Index] = Radif,
           CurrencyTypeCode = CodeArz,
           CurrencyDebit = DebitCurrency,
           CurrencyCredit = CreditCurrency
        FROM NoteDetail
        WHERE Sanad_No = {entity.Number}
           AND SalMali = {entity.FiscalYear}
        """;
        // allItems is the stored state of the document's rows, read after any renumbering.
        var allItems = await _connectionContext.QueryAsync<ArticleDto>(query);
        // A Code of 0 marks an item that has not been stored yet.
        var newItems = entity.Items.Where(x => x.Code == 0);
        // Stored codes that no longer appear among the entity's items are removed. For example,
        // stored {1,2,3} against entity codes {1,3,0} deletes only 2.
        var deletedItems = allItems.Select(x => x.Code).Except(entity.Items.Select(x => x.Code));
        // Items with a negative Code fall into none of the three sets and are left alone.
        var updatedItems = entity.Items.Where(x => x.Code > 0);

        foreach (var item in updatedItems)
        {
            // An item whose code is not among the stored rows is skipped rather than inserted.
            var item2 = allItems.FirstOrDefault(x => x.Code == item.Code);
            if (item2 == null)
            {
                continue;
            }

            // A field-by-field == comparison with the stored row; when nothing differs, no UPDATE
            // is sent.
            if (item2.DetailAccountCode == item.DetailAccountCode
                && item2.CostCenterAccountCode == item.CostCenterAccountCode
                && item2.ProjectAccountCode == item.ProjectAccountCode
                && item2.SubsidiaryAccountCode == item.SubsidiaryAccountCode
                && item2.Credit == item.Credit
                && item2.Debit == item.Debit
                && item2.Summary == item.Summary
                && item2.TrackingCode == item.TrackingCode
                && item2.TrackingDate == item.TrackingDate
                && item2.Index == item.Index
                && item2.CurrencyTypeCode == item.CurrencyTypeCode
                && item2.CurrencyDebit == item.CurrencyDebit
                && item2.CurrencyCredit == item.CurrencyCredit)
            {
                continue;
            }
            // Stamps the item with the header's number and year, which UpdateItemAsync's WHERE
            // clause needs.
            item.SetDocumentNumber(entity.Number, entity.FiscalYear);
            await UpdateItemAsync(item);
        }

        // Removed rows are deleted before new rows are inserted.
        foreach (var deletedItem in deletedItems)
        {
            await DeleteItemAsync(deletedItem, entity.Number, entity.FiscalYear);
        }

        foreach (var item in newItems)
        {
            item.SetDocumentNumber(entity.Number, entity.FiscalYear);
            await InsertItemAsync(item);
        }
    }

    /// <summary>
    /// Deletes each detail row of the document one at a time, then the NoteSanad header. A null or
    /// empty code list goes straight to the header delete.
    /// </summary>
    public async Task DeleteAsync(long number, short fiscalYear)
    {
        var itemCodes = await GetItemCodesAsync(number, fiscalYear);

        if (itemCodes != null && itemCodes.Any())
        {
            foreach (var code in itemCodes)
            {
                await DeleteItemAsync(code, number, fiscalYear);
            }
        }
        var query = /*lang=sql*/
        $"""
        DELETE NoteSanad
        WHERE SalMali = @FiscalYear
           AND Code = @CurrentNumber
        """;
        // The C# @CurrentNumber is a verbatim identifier, so the property is named CurrentNumber
        // and binds to the query's @CurrentNumber.
        await _connectionContext.Delete2Async<NoteDocument>(query, new { @CurrentNumber = number, FiscalYear = fiscalYear });
    }

    /// <summary>
    /// State is always 1 with a translated label. IssuerSystem is mapped from SystemSanad compared
    /// in lower case, so 'HESAB' gives 1; unmatched text gives 0 and an empty name. The LEFT JOIN
    /// subquery sums Badahkar and Bastankar per Sanad_No within the year, so a document with no
    /// details still returns, with null sums. The branch condition is appended only when the login
    /// carries a branch code.
    /// </summary>
    public async Task<DocumentDto> GetHeaderAsync(short fiscalYear, long number)
    {
        var query = /*lang=sql*/
        $"""
        SELECT 
           Number = T1.Code,
           FiscalYear = SalMali,
           AutoCode,
           Summary = Doc_name,
           ReferenceCode = AtfCode,
           SecondaryCode = FariiCode,
           DailyCode,
           IssuerUsername = SaderKonandeh,
           FinalizerUsername = TaiidKonandeh,
           Type = CodeSanadType,
           TypeName = T2.Name,
           State = 1,
           StateName = N'{_translate.GetValue("یادداشت")}',
           Date = Doc_DateM,
           RegDate = Reg_DateM,
           ReferenceDocumentCode = CodeSanadMarja,
           IssuerSystem = 
               CASE 
                   WHEN LOWER(SystemSanad) = 'hesab' THEN 1
                   WHEN LOWER(SystemSanad) = 'trs' THEN 2
                   WHEN LOWER(SystemSanad) = 'hogug' THEN 4
                   WHEN LOWER(SystemSanad) = 'anbar' THEN 3
                   WHEN LOWER(SystemSanad) = 'sale' THEN 5
                   WHEN LOWER(SystemSanad) = 'tolid' THEN 6
                   ELSE 0
               END,
           IssuerSystemName = 
               CASE 
                   WHEN LOWER(SystemSanad) = 'hesab' THEN N'{_translate.GetValue("حسابداری")}'
                   WHEN LOWER(SystemSanad) = 'trs' THEN N'{_translate.GetValue("دریافت و پرداخت")}'
                   WHEN LOWER(SystemSanad) = 'hogug' THEN N'{_translate.GetValue("حقوق دستمزد")}'
                   WHEN LOWER(SystemSanad) = 'anbar' THEN N'{_translate.GetValue("انبار")}'
                   WHEN LOWER(SystemSanad) = 'sale' THEN N'{_translate.GetValue("خرید و فروش")}'
                   WHEN LOWER(SystemSanad) = 'tolid' THEN N'{_translate.GetValue("تولید")}'
                   ELSE ''
               END,
           BranchCode = CodeOwnerShobeh,
           SumDebit,
           SumCredit,
           IsFinalized = T1.IsSanadUpdated,
           IsCertained = T1.Gatee
        FROM NoteSanad T1 WITH(NOLOCK)
        INNER JOIN HS_SanadTypes T2 ON T2.Code = T1.CodeSanadType
        LEFT JOIN (
           SELECT 
               Number = Sanad_No,
               SumDebit = SUM(Badahkar),
               SumCredit = SUM(Bastankar) 
           FROM V_NoteDetail  WITH(NOLOCK)
           WHERE SalMali = {fiscalYear}
           GROUP BY Sanad_No                                     
           )Tmp1 ON T1.Code = Tmp1.Number  
        WHERE SalMali = {fiscalYear} 
           AND T1.Code = {number}
           {(_tokenHelper.LoginInfo.BranchCode == null ? "" : "AND CodeOwnerShobeh = " + _tokenHelper.LoginInfo.BranchCode)}
        """;

        return await _connectionContext.QueryFirstOrDefaultAsync<DocumentDto>(query);
    }

    /// <summary>
    /// Next document number in the year: the highest Code plus one, or 1 for an empty year because
    /// ISNULL turns the missing MAX into 0. For example, a highest Code of 41 yields 42.
    /// </summary>
    public async Task<long> GetMaxNumberAsync(short fiscalYear)
    {
        var query = /*lang=sql*/$"SELECT ISNULL(MAX(Code),0)+1 \r\nFROM NoteSanad WITH(NOLOCK)\r\nWHERE SalMali = {fiscalYear}";
        return await _connectionContext.ExecuteScalarAsync<long>(query);
    }

    /// <summary>
    /// Same scheme for AtfCode: the highest value plus one, starting at 1 in an empty year.
    /// </summary>
    public async Task<long> GetMaxReferenceCodeAsync(short fiscalYear)
    {
        var query = /*lang=sql*/$"SELECT ISNULL(MAX(AtfCode),0)+1 \r\nFROM NoteSanad WITH(NOLOCK)\r\nWHERE SalMali = {fiscalYear}";
        return await _connectionContext.ExecuteScalarAsync<long>(query);
    }

    /// <summary>
    /// Counts per calendar day. CAST drops the time from Doc_DateM, so documents at any hour on the
    /// same date share one sequence; if that day's highest DailyCode is 3, the result is 4.
    /// </summary>
    public async Task<long> GetMaxDailyCodeAsync(short fiscalYear, DateTime date)
    {
        var query = /*lang=sql*/
        $"""
        SELECT ISNULL(MAX(Dailycode),0) + 1  
        FROM NoteSanad WITH(NOLOCK)
        WHERE SalMali = {fiscalYear} 
           AND CAST(Doc_DateM AS date) = @Date
        """;

        return await _connectionContext.ExecuteScalarAsync<long>(query, new { Date = date });
    }

    #endregion

    #region Implementation (Private Methods)

    /// <summary>
    /// WHERE finds the row by CurrentNumber while SET writes the new Number into Code, so one
    /// statement renumbers and edits the header. The entity itself is also handed to UpdateAsync.
    /// </summary>
    private async Task UpdateHeaderAsync(NoteDocument entity)
    {
        var query = /*lang=sql*/
        $"""
        UPDATE NoteSanad
        SET 
           Code = @Number,
           DailyCode = @DailyCode,
           AtfCode = @ReferenceCode,
           Doc_Name = @Summary,
           Doc_Date = @DateLocal,
           Doc_DateM = @Date
        WHERE Code = @CurrentNumber AND SalMali = @FiscalYear
        """;
        var param = new
        {
            entity.Number,
            entity.CurrentNumber,
            entity.DailyCode,
            entity.ReferenceCode,
            entity.Summary,
            entity.DateLocal,
            entity.Date,
            entity.FiscalYear
        };
        await _connectionContext.UpdateAsync<NoteDocument>(query, param, null, entity);
    }

    /// <summary>
    /// Matches on Code plus document number and year, so the item must have been stamped with
    /// SetDocumentNumber first. All thirteen editable columns are rewritten together.
    /// </summary>
    private async Task UpdateItemAsync(NoteDocumentItem item)
    {
        var query = /*lang=sql*/
        $"""
        UPDATE NoteDetail
        SET
           Hasab_No = @DetailAccountCode,
           MHazineh_No = @CostCenterAccountCode,
           Project_No = @ProjectAccountCode,
           Moain_No = @SubsidiaryAccountCode,
           Bastankar = @Credit,
           Badahkar = @Debit,
           Summery = @Summary,
           ChkNo = @TrackingCode,
           ActiveDate = @TrackingDate,
           Radif = @Index,
           CodeArz = @CurrencyTypeCode,
           DebitCurrency = @CurrencyDebit,
           CreditCurrency = @CurrencyCredit
        WHERE Code = @Code
           AND Sanad_No = @NoteDocumentNumber
           AND SalMali = @FiscalYear
        """;
        var param = new
        {
            item.DetailAccountCode,
            item.CostCenterAccountCode,
            item.ProjectAccountCode,
            item.SubsidiaryAccountCode,
            item.Credit,
            item.Debit,
            item.Summary,
            item.TrackingCode,
            item.TrackingDate,
            item.Index,
            item.CurrencyTypeCode,
            item.CurrencyDebit,
            item.CurrencyCredit,
            item.NoteDocumentNumber,
            item.FiscalYear,
            item.Code
        };
        await _connectionContext.UpdateAsync<NoteDocumentItem>(query, param, null, item);
    }

    /// <summary>
    /// Scopes the delete to one document and year, so a matching Code under another document is
    /// untouched.
    /// </summary>
    private async Task DeleteItemAsync(long itemCode, long noteDocumentNumber, short fiscalYear)
    {
        var query = /*lang=sql*/
        $"""
        DELETE NoteDetail WHERE Code = @Code AND Sanad_No = @NoteDocumentNumber AND SalMali = @FiscalYear
        """;
        await _connectionContext.Delete2Async<NoteDocumentItem>(query, new { Code = itemCode, NoteDocumentNumber = noteDocumentNumber, FiscalYear = fiscalYear });
    }

    /// <summary>
    /// The issuer system is turned into text by GetSystemName and embedded as an N'' literal. The
    /// other values bind by name from the entity through DynamicParameters, so the @ names must
    /// match its property names. Arguments are positional: the literals 0, NULL and N'' fill fixed
    /// slots, and the last one names the NoteSanad table.
    /// </summary>
    private async Task InsertHeaderAsync(NoteDocument entity)
    {
        var systemName = GetSystemName(entity.IssuerSystem);
        var query = /*lang=sql*/
        $"""
        EXEC Sp_Hs_InsertSanad 
           @Number,
           @FiscalYear,
           @Summary,
           @Date,
           @RegDate,
           0,
           @SecondaryCode,
           @ReferenceCode,
           @IssuerUsername,
           NULL,
           N'',
           N'{systemName}',
           @DailyCode,
           @Type,
           @BranchCode,
           'NoteSanad'
        """;
        await _connectionContext.InsertAsync<NoteDocument>(query, new DynamicParameters(entity), null, entity);
    }

    /// <summary>
    /// Arguments bind by name from the item but are passed by position, so their order must follow
    /// the procedure's parameter list. NoteDocumentNumber and FiscalYear come from
    /// SetDocumentNumber, which callers run before this.
    /// </summary>
    private async Task InsertItemAsync(NoteDocumentItem entity)
    {
        var query = /*lang=sql*/
        """
        EXEC Sp_Hs_InsertNewNoteDetail
           @FiscalYear,
           @Index,
           @SubsidiaryAccountCode,
           @DetailAccountCode,
           @CostCenterAccountCode,
           @ProjectAccountCode,
           @NoteDocumentNumber,
           @Summary,
           @Debit,
           @Credit,
           @TrackingCode,
           @TrackingDate,
           '',
           NULL,
           NULL,
           '',
           NULL,
           NULL,
           @CurrencyTypeCode,
           @CurrencyDebit,
           @CurrencyCredit
        """;
        await _connectionContext.InsertAsync<NoteDocumentItem>(query, new DynamicParameters(entity), null, entity);
    }

    /// <summary>
    /// Returns the codes of every detail row for one document and year; DeleteAsync deletes them
    /// one by one.
    /// </summary>
    private async Task<IEnumerable<long>> GetItemCodesAsync(long number, short fiscalYear)
    {
        var query = /*lang=sql*/
        $"""
        SELECT Code FROM NoteDetail WHERE Sanad_No = {number} AND SalMali = {fiscalYear}
        """;

        return await _connectionContext.QueryAsync<long>(query);
    }

    #endregion
}
