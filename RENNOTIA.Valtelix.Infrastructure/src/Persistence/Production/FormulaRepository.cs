/*
 * Stores and reads production formulas with Dapper: a header row in Tl_Formula, detail rows in
 * Tl_RizFormula split by the IsMahsul flag into supply and waste lines, and cost rows in
 * Tl_FormulHazineKhadamat, each tied to its header through CodeFormul. Insert methods compute the
 * next Code inside the same SQL batch and write it back onto the entity, so a header must be
 * inserted before its details and costs can carry its Serial. Reads alias column names to DTO
 * property names and hand list queries to the base GetAllAsync for filtering, sorting and paging.
 * GetAllOutDocumentItemAsync pairs stock document lines with the latest matching formula.
 */
using System.Data;
using Dapper;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Production;
using RENNOTIA.Valtelix.Application.DTOs.Production.Formula;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Production.FormulaAggregate;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.Production;

/// <summary>
/// Repository behind IFormulaRepository; the connection comes from GenericRepository as
/// _connectionContext, while the token and translation helpers are used only to build log entries.
/// </summary>
internal sealed class FormulaRepository(
    IConnectionContext connectionContext,
    ITokenHelper tokenHelper,
    ITranslate translate)
    :
        GenericRepository(connectionContext),
        IFormulaRepository
{
    private readonly ITokenHelper _tokenHelper = tokenHelper;
    private readonly ITranslate _translate = translate;

    public async Task InsertAsync(Formula entity)
    {
        // When Serial is zero or negative the batch assigns MAX(Code)+1 to @Serial before the
        // INSERT, e.g. highest Code 41 gives 42 and an empty table gives 1; a positive Serial is
        // inserted as given. RegDate comes from RegDateFa and RegDateM from RegDate, so the two
        // date columns are swapped relative to the property names.
        string query =
            $@"{(entity.Serial <= 0 ? "SET @Serial = (SELECT ISNULL(MAX(Code),0)+1 FROM Tl_Formula)" : "")}
INSERT INTO Tl_Formula(
   Code,
   CodePartProp,
   Name,
   CodeKala,
   CodeUnit,
   RegDate,
   RegDateM,
   Tozihat,
   CodeAnbar,
   Version)
VALUES(
   @Serial,
   @ProductPropertyCode,
   @Name,
   @ProductCode,
   @UnitCode,
   @RegDateFa,
   @RegDate,
   @Summary,
   @StoreCode,
   @Version)";

        // Marking Serial as an output parameter copies the value of @Serial after the batch back
        // onto entity.Serial, which is how callers learn the generated code.
        await _connectionContext.ExecuteAsync(
                        query,
                        new DynamicParameters(entity)
                            .Output(entity, x => x.Serial));
    }
    public async Task InsertDetailAsync(FormulaDetail entity)
    {
        // Code is always recomputed as MAX(Code)+1 over the whole table, not per formula, so any
        // Code already on the entity is replaced. Radif takes Index and IsMahsul takes IsWaste,
        // which decides whether the row lists as supply or as waste.
        const string query =
            @"SET @Code = (SELECT ISNULL(MAX(Code),0)+1 FROM Tl_RizFormula )
INSERT INTO Tl_RizFormula(
   Code,
   CodeFormul,
   Radif,
   CodeAnbar,
   CodeKala,
   CodeUnit,
   Qty,
   Price,
   Tozihat,
   IsMahsul,
   CodePartProperty,
   AbsorptionPercent)
VALUES(
   @Code,
   @FormulaSerial,
   @Index,
   @StoreCode,
   @ProductCode,
   @UnitCode,
   @Qty,
   @Price,
   @Summary,
   @IsWaste,
   @ProductPropertyCode,
   @AbsorptionPercent)";

        // The output binding writes the new Code back onto the entity so a later UpdateDetailAsync
        // or DeleteDetailAsync can target this row.
        await _connectionContext.ExecuteAsync(
                        query,
                        new DynamicParameters(entity)
                            .Output(entity, x => x.Code));
    }
    public async Task InsertCostAsync(FormulaCost entity)
    {
        // Same MAX(Code)+1 pattern as detail rows; Amount is stored in the Qty column.
        const string query =
            @"SET @Code = (SELECT ISNULL(MAX(Code),0)+1 FROM Tl_FormulHazineKhadamat )
INSERT INTO Tl_FormulHazineKhadamat(
   Code,
   CodeFormul,
   CodeHazineKhadamat,
   Qty,
   Tozihat)
VALUES(
   @Code,
   @FormulaSerial,
   @CostTypeCode,
   @Amount,
   @Summary)";

        await _connectionContext.ExecuteAsync(
                        query,
                        new DynamicParameters(entity)
                            .Output(entity, x => x.Code));
    }

    public async Task UpdateAsync(Formula entity)
    {
        // Code, RegDate and RegDateM are not in the SET list, so the key and registration dates
        // stay as first inserted.
        const string query =
            @"UPDATE Tl_Formula
SET CodePartProp = @ProductPropertyCode,
   Name = @Name,
   CodeKala = @ProductCode,
   CodeUnit = @UnitCode,
   Tozihat = @Summary,
   CodeAnbar = @StoreCode,
   Version = @Version
WHERE Code = @Serial";

        await _connectionContext.ExecuteAsync(query, new DynamicParameters(entity));
    }
    public async Task UpdateDetailAsync(FormulaDetail entity)
    {
        // CodeFormul, Radif and IsMahsul are left unchanged, so an update cannot move a line to
        // another formula or switch it between supply and waste.
        const string query =
            @"UPDATE Tl_RizFormula
SET CodeAnbar = @StoreCode,
   CodeKala = @ProductCode,
   CodeUnit = @UnitCode,
   Qty = @Qty,
   Price = @Price,
   Tozihat = @Summary,
   CodePartProperty = @ProductPropertyCode,
   AbsorptionPercent = @AbsorptionPercent
WHERE Code = @Code";

        await _connectionContext.ExecuteAsync(query, new DynamicParameters(entity));
    }
    public async Task UpdateCostAsync(FormulaCost entity)
    {
        const string query =
            @"UPDATE Tl_FormulHazineKhadamat
SET CodeHazineKhadamat = @CostTypeCode,
   Qty = @Amount,
   Tozihat = @Summary
WHERE Code = @Code";

        await _connectionContext.ExecuteAsync(query, new DynamicParameters(entity));
    }

    public async Task DeleteAsync(long serial)
    {
        // The statement names only Tl_Formula; detail and cost rows are removed through
        // DeleteAllDetailAsync and DeleteAllCostAsync.
        string query = $@"DELETE Tl_Formula WHERE Code = {serial}";
        await _connectionContext.ExecuteAsync(query);
    }
    public async Task DeleteDetailAsync(long serial, long detailCode)
    {
        // Matching on both Code and CodeFormul means a detail code that belongs to a different
        // formula deletes nothing.
        string query = $@"DELETE Tl_RizFormula WHERE Code = {detailCode} AND CodeFormul = {serial}";
        await _connectionContext.ExecuteAsync(query);
    }
    public async Task DeleteAllDetailAsync(long serial, bool? isWaste = null)
    {
        // With isWaste null every detail row of the formula is removed; with a value only rows
        // whose IsMahsul equals the converted flag go.
        string query =
            $@"DELETE Tl_RizFormula 
WHERE CodeFormul = {serial} 
   {(isWaste.HasValue ? $"AND IsMahsul = {isWaste.ToInt(-1)}" : "")}   ";

        await _connectionContext.ExecuteAsync(query);
    }
    public async Task DeleteCostAsync(long serial, long costCode)
    {
        // Like DeleteDetailAsync, the cost row must belong to the given formula to be deleted.
        string query = $@"DELETE Tl_FormulHazineKhadamat WHERE Code = {costCode} AND CodeFormul = {serial}";
        await _connectionContext.ExecuteAsync(query);
    }
    public async Task DeleteAllCostAsync(long serial)
    {
        string query = $@"DELETE Tl_FormulHazineKhadamat WHERE CodeFormul = {serial}";
        await _connectionContext.ExecuteAsync(query);
    }

    public async Task<FormulaDto?> GetAsync(long serial)
    {
        // The INNER JOINs to Kala and Kala_Unit make a formula whose product or unit row is
        // missing come back as null. ProductName prefers the property name over the product name.
        // ProductId appends '-' and the property code, e.g. shenaseh A10 with CodePartProp 7 gives
        // A10-7, while a null CodePartProp turns the appended part into NULL and ISNULL reduces it
        // to just A10.
        string query =
            $@"SELECT 
   Serial = Fr.Code,
   Name = Fr.Name,
   ProductName = ISNULL(Pr.Name, Ka.Name),
   ProductId = Ka.shenaseh + ISNULL('-' + CAST(Fr.CodePartProp as varchar),''),
   ProductCode = Fr.CodeKala,
   ProductPropertyCode = Fr.CodePartProp,
   UnitCode = CodeUnit,
   UnitName = Un.Name,
   Version,
   Summary = Fr.Tozihat,
   StoreCode = Fr.CodeAnbar,
   StoreName = An.Name,
   RegDate = Fr.RegDateM
FROM Tl_Formula Fr
INNER JOIN Kala Ka ON Fr.CodeKala = Ka.Code
INNER JOIN Kala_Unit Un ON Un.Code = Fr.CodeUnit
LEFT JOIN An_PartProperty Pr ON Pr.Code = Fr.CodePartProp
LEFT JOIN Anbar An ON An.Code = Fr.CodeAnbar
WHERE Fr.Code = {serial}";

        return await _connectionContext
                .QueryFirstOrDefaultAsync<FormulaDto>(query);
    }
    public async Task<FormulaSupplyDto?> GetSupplyAsync(long detailCode)
    {
        // Only detailCode is passed, so no IsMahsul condition is added and the row is found by its
        // Code alone.
        string query =
            GetDetailSql(detailCode: detailCode);

        return await _connectionContext
                .QueryFirstOrDefaultAsync<FormulaSupplyDto>(query);
    }

    public async Task<ResultSet<FormulaDto>> GetAllAsync(
                            long? productCode,
                            long? productPropertyCode,
                            string? filter = null,
                            string? sort = null,
                            int pageNo = -1)
    {
        // WHERE 1=1 lets each optional condition start with AND; the product and property filters
        // are added only when their values are given, and filter, sort and pageNo are applied by
        // the base GetAllAsync.
        string query =
            $@"SELECT 
   Serial = Fr.Code,
   Name = Fr.Name,
   ProductName = ISNULL(Pr.Name, Ka.Name),
   ProductId = Ka.shenaseh + ISNULL('-' + CAST(Fr.CodePartProp as varchar),''),
   ProductCode = Fr.CodeKala,
   ProductPropertyCode = Fr.CodePartProp,
   UnitCode = CodeUnit,
   UnitName = Un.Name,
   Version,
   Summary = Fr.Tozihat,
   StoreCode = Fr.CodeAnbar,
   StoreName = An.Name,
   RegDate = Fr.RegDateM
FROM Tl_Formula Fr
INNER JOIN Kala Ka ON Fr.CodeKala = Ka.Code
INNER JOIN Kala_Unit Un ON Un.Code = Fr.CodeUnit
LEFT JOIN An_PartProperty Pr ON Pr.Code = Fr.CodePartProp
LEFT JOIN Anbar An ON An.Code = Fr.CodeAnbar
WHERE 1=1
   {(productCode.HasValue ? $"AND Fr.CodeKala = {productCode}" : "")}
   {(productPropertyCode.HasValue ? $"AND Fr.CodePartProp = {productPropertyCode}" : "")}";

        return await GetAllAsync<FormulaDto>(query, filter, pageNo, sort: sort);
    }
    public async Task<ResultSet<FormulaSupplyDto>> GetAllSupplyAsync(long serial)
    {
        // isWaste false adds IsMahsul = 0, limiting the list to supply lines of this formula.
        string query =
            GetDetailSql(serial: serial, isWaste: false);

        return await GetAllAsync<FormulaSupplyDto>(query);
    }
    public async Task<ResultSet<FormulaWasteDto>> GetAllWasteAsync(long serial)
    {
        // isWaste true adds IsMahsul = 1, limiting the list to waste lines.
        string query =
            GetDetailSql(serial: serial, isWaste: true);

        return await GetAllAsync<FormulaWasteDto>(query);
    }
    public async Task<ResultSet<FormulaCostDto>> GetAllCostAsync(long serial)
    {
        // Costs whose type code has no row in Tl_HazinehKhadamatTypes are dropped by the INNER
        // JOIN.
        string query =
            $@"SELECT
   Rf.Code,
   Amount = Qty,
   Summary = Rf.Tozihat,
   CostTypeCode = CodeHazineKhadamat,
   CostTypeName = T.Name
FROM Tl_FormulHazineKhadamat Rf
INNER JOIN Tl_HazinehKhadamatTypes T ON T.Code = Rf.CodeHazineKhadamat
WHERE Rf.CodeFormul = {serial}";

        return await GetAllAsync<FormulaCostDto>(query);
    }
    public async Task<ResultSet<FormulaItemDto>> GetItemsAsync(
                                                long productCode,
                                                long? productPropertyCode,
                                                string? search = null,
                                                string? selectedCode = null)
    {
        // The base combo helpers build sort and filter text from the selected code and search
        // string over Name and Serial; page 1 is requested below.
        string sort = GetSortCombo(selectedCode, nameof(FormulaItemDto.Name), nameof(FormulaItemDto.Serial));
        string filter = GetFilterCombo(search, nameof(FormulaItemDto.Serial), nameof(FormulaItemDto.Name));

        var query =
            $@"SELECT 
   Serial = Code,
   Name = Name
FROM Tl_Formula
WHERE 1=1
   AND CodeKala = {productCode}
   {(productPropertyCode.HasValue ? $"AND CodePartProp = {productPropertyCode}" : "")}";

        return await GetAllAsync<FormulaItemDto>(query, filter, 1, sort: sort);
    }
    public async Task<ResultSet<FormulaProductDto>> GetProductItemsAsync(
                                                    long? storeCode = null,
                                                    string? search = null,
                                                    string? selectedCode = null)
    {
        string sort = GetSortCombo(selectedCode, nameof(FormulaProductDto.ProductName), nameof(FormulaProductDto.ProductId));
        string filter = GetFilterCombo(search, nameof(FormulaProductDto.ProductId), nameof(FormulaProductDto.ProductName));

        // DISTINCT collapses several formulas of the same product and property into one item. The
        // unit comes from the product's own Unit column, not the formula's CodeUnit. With a store
        // code, Anbar is joined on that constant and the link table on product and store; since
        // 1=1 AND A OR B reduces to A OR B, a product is kept when it is linked to the store or
        // the store has IsAllKalacredit = 1.
        string query =
            $@"SELECT DISTINCT
   ProductCode = Tf.CodeKala,
   ProductPropertyCode = Tf.CodePartProp,
   ProductName = ISNULL(Pr.Name, Ka.Name),
   ProductId = Ka.shenaseh + ISNULL('-' + CAST(Tf.CodePartProp as varchar),''),
   UnitCode = Ka.Unit,
   UnitName = Un.Name
FROM Tl_Formula Tf
INNER JOIN Kala Ka ON Ka.Code = Tf.CodeKala
INNER JOIN Kala_Unit Un ON Un.Code = Ka.Unit
LEFT JOIN An_PartProperty Pr ON Pr.Codekala = Tf.CodeKala AND Pr.Code = Tf.CodePartProp
{(storeCode.HasValue ? $"INNER JOIN Anbar An ON An.Code = {storeCode}" : "")}
{(storeCode.HasValue ? "LEFT JOIN An_linkKalaAnbar Li ON Li.Codekala = Ka.Code AND Li.CodeAnbar = An.Code " : "")}
WHERE 1=1
   {(storeCode.HasValue ? " AND Li.Codekala IS NOT NULL OR ISNULL(An.IsAllKalacredit,0)=1" : "")}";

        return await GetAllAsync<FormulaProductDto>(query, filter, 1, sort: sort);
    }
    public async Task<long> GetMaxSerialAsync()
    {
        // Returns the next free code rather than the current maximum, e.g. 1 for an empty table;
        // it is the same expression InsertAsync uses when Serial is zero or negative.
        string query =
            $@"SELECT ISNULL(MAX(Code),0)+1 FROM Tl_Formula";

        return await _connectionContext
                        .ExecuteScalarAsync<long>(query);
    }

    public async Task<IEnumerable<string>> GetLinkedDeletedProductUnits(
                                            long productCode,
                                            IEnumerable<long> units)
    {
        // Finds units of the product that are used by formula headers but absent from the kept
        // units list, returning one name per matching row, so a unit used by two formulas appears
        // twice.
        string query =
            $@"SELECT Un.Name 
FROM Tl_Formula Rz 
INNER JOIN LinkKala_Unit Se ON Se.CodeKala = Rz.Codekala AND Rz.CodeUnit = Se.CodeUnit 
INNER JOIN Kala_Unit Un ON Un.Code = Se.CodeUnit 
WHERE Rz.Codekala = {productCode}
   AND Se.CodeUnit NOT IN ({units.Join(",")}) ";

        return await _connectionContext
                        .QueryAsync<string>(query);
    }
    public async Task<IEnumerable<string>> GetDetailLinkedDeletedProductUnits(
                                            long productCode,
                                            IEnumerable<long> units)
    {
        // Same check as GetLinkedDeletedProductUnits, run against formula detail rows instead of
        // headers.
        string query =
            $@"SELECT Un.Name 
FROM Tl_RizFormula Rz 
INNER JOIN LinkKala_Unit Se ON Se.CodeKala = Rz.Codekala AND Rz.CodeUnit = Se.CodeUnit 
INNER JOIN Kala_Unit Un ON Un.Code = Se.CodeUnit 
WHERE Rz.Codekala = {productCode}
   AND Se.CodeUnit NOT IN ({units.Join(",")}) ";

        return await _connectionContext
                        .QueryAsync<string>(query);
    }
    public async Task<bool> HasLinkProductAsync(long productCode)
    {
        string query =
            $@"SELECT COUNT(*) FROM Tl_Formula WHERE CodeKala = {productCode}";
        // Both tables are counted separately; the product counts as linked if it appears in either
        // a header or a detail line.
        long count =
            await _connectionContext
                    .ExecuteScalarAsync<long>(query);

        query = $@"SELECT COUNT(*) FROM Tl_RizFormula WHERE CodeKala = {productCode}";
        long count2 =
            await _connectionContext
                    .ExecuteScalarAsync<long>(query);

        return count > 0 || count2 > 0;
    }
    public async Task InsertLogAsync(string description, string operationName, string keyValue)
    {
        // When LoginInfo is null the user code falls back to 0; the key field is recorded as
        // Serial and the entity label is passed through the translator.
        await InsertGeneralLogAsync(description,
                operationName,
                _tokenHelper.LoginInfo?.UserCode.ToInt(-1) ?? 0,
                keyValue,
                nameof(Formula.Serial),
                _translate.GetValue("فرمول تولید"));
    }
    public async Task<ResultSet<FormulaDocumentItemDto>> GetAllOutDocumentItemAsync(
                                                            short fiscalYear,
                                                            long? storeCode = null,
                                                            int? documentTypeCode = null,
                                                            DateTime? fromDate = null,
                                                            DateTime? toDate = null,
                                                            IEnumerable<long>? documentItemCodes = null)
    {
        // Selects stock document lines with Fc.IsEbtal = 0, Ft.NoeeGardesh = -1, Ft.StateMojodi =
        // 1, a non-service product and no CodeRizIn, reporting Qty as an absolute value. OUTER
        // APPLY picks the formula with the newest RegDateM for the same product and unit,
        // comparing properties through ISNULL(...,0) so a null property matches a null property;
        // when none matches, FormulaSerial and FormulaName are null. An empty or null
        // documentItemCodes adds no IN filter.
        string query =
$@"SELECT DISTINCT
   DocumentItemCode = Rz.Code,
   ProductCode = Rz.Code_kala,
   ProductPropertyCode = Rz.CodePartProperty,
   ProductName = LTRIM(RTRIM(ISNULL(PR.Name, KA.Name))),
   ProductId = Ka.Shenaseh + ISNULL('-' + CAST(Rz.CodePartProperty as varchar), ''),
   UnitCode = Rz.Code_Unit,
   UnitName = Un.Name,
   StoreCode = Rz.Code_Anbar,
   StoreName = An.Name,
   Qty = ABS(Rz.Qty),
   DocumentItemInCode = Rz.CodeRizIn,
   DocumentSerial = Fc.Code,
   DocumentNumber = Fc.CodeUser,
   DocumentTypeName = Ft.Name,
   DocumentDate = Fc.DateM,
   DocumentTime = Fc.InsertTime,
   X.FormulaSerial ,
   X.FormulaName
FROM RizFactor Rz
INNER JOIN Factor Fc ON Fc.Code = Rz.Factor_No AND Fc.SalMali = Rz.SalMali
INNER JOIN FactorTypes Ft ON Ft.Code = Fc.State
INNER JOIN Kala Ka ON Ka.Code = Rz.Code_Kala
INNER JOIN Kala_Unit Un ON Un.Code = Rz.Code_Unit
INNER JOIN Anbar An ON An.Code = Rz.Code_Anbar
LEFT JOIN An_PartProperty Pr ON Pr.Code = Rz.CodePartProperty
OUTER APPLY (
   SELECT TOP 1
       FormulaSerial = Code,
       FormulaName = Name
   FROM Tl_Formula F
   WHERE CodeKala = Rz.Code_kala
       AND CodeUnit = Rz.Code_Unit
       AND ISNULL(CodePartProp,0) = ISNULL(Rz.CodePartProperty,0)
   ORDER BY RegDateM desc
) X
WHERE 1=1
   AND Fc.IsEbtal = 0
   AND Ft.NoeeGardesh = -1
   AND Ft.StateMojodi = 1
   AND ISNULL(Ka.IsServices,0) = 0
   AND Rz.CodeRizIn IS NULL
   AND Rz.SalMali = {fiscalYear}
   {(storeCode.HasValue ? $"AND Rz.Code_Anbar = {storeCode}" : "")}
   {(documentTypeCode.HasValue ? $"AND Fc.State = {documentTypeCode}" : "")}
   {(fromDate.HasValue ? "AND CAST(Fc.DateM as date) >= " + fromDate.GetSystemDateToSql() : "")}
   {(toDate.HasValue ? "AND CAST(Fc.DateM as date) <= " + toDate.GetSystemDateToSql() : "")}
   {(documentItemCodes != null && documentItemCodes.Any() ? "AND Rz.Code IN (" + documentItemCodes.Join(",") + ")" : "")}";

        // No filter text and page 0 are passed to the base GetAllAsync.
        return await GetAllAsync<FormulaDocumentItemDto>(query, null, 0);
    }

    /// <summary>
    /// Shared detail query for single supply lookup and the supply and waste lists; each argument
    /// adds one AND condition, so calling it with none selects every detail row.
    /// </summary>
    private string GetDetailSql(
                                long? serial = null,
                                bool? isWaste = null,
                                long? detailCode = null)
    {
        // INNER JOINs to Anbar, Kala_Unit, Kala and Kala_Grp drop any line whose store, unit,
        // product or product group row is missing, and isWaste is written as the literal 1 or 0.
        return $@"SELECT
   Rf.Code,
   [Index] = Radif,
   StoreCode = CodeAnbar,
   StoreName = An.Name,
   ProductCode = Rf.CodeKala,
   ProductPropertyCode = Rf.CodePartProperty,
   ProductId = Ka.shenaseh + ISNULL('-' + CAST(Rf.CodePartProperty as varchar),''),
   ProductName = ISNULL(Pr.Name,Ka.Name),
   ProductGroupName = Gr.FullNamePath,
   ProductGroupCode = Ka.ParentCode,
   UnitCode = Rf.CodeUnit,
   UnitName = Un.Name,
   UnitDecimalCount = Un.DecimalCount,
   Qty,
   Price,
   Summary = Rf.Tozihat,
   AbsorptionPercent
FROM Tl_RizFormula Rf
INNER JOIN Anbar An ON An.Code = Rf.CodeAnbar
INNER JOIN Kala_Unit Un On Un.Code = Rf.CodeUnit  
INNER JOIN Kala Ka On Ka.Code = Rf.CodeKala
INNER JOIN Kala_Grp Gr ON Gr.Code = Ka.ParentCode
LEFT JOIN An_PartProperty Pr On Pr.Code = Rf.CodePartProperty   
WHERE 1=1
   {(serial.HasValue ? $"AND Rf.CodeFormul = {serial}" : "")}
   {(isWaste.HasValue ? "AND IsMahsul = " + (isWaste == true ? "1" : "0") : "")}
   {(detailCode.HasValue ? $"AND Rf.Code = {detailCode}" : "")}";

    }
}
