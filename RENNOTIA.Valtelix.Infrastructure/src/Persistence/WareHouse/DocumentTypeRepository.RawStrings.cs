/*
 * Maps DocumentType entities onto the FactorTypes table, renaming its columns to the entity's
 * property names on write and back again on read. Reads join each type to its parent row in
 * v_MoadelBaFactorTypes, where IsAnbar decides whether the type counts as sale (IsAnbar = 0) or
 * not. GetAsync and GetAllAsync share the detailed read built by GetSql, while lookup lists use
 * lighter queries and the base class's sort and filter helpers. Optional arguments become extra
 * AND conditions after WHERE 1=1, and only when they have a value.
 */
using Dapper;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Sale;
using RENNOTIA.Valtelix.Application.Contracts.Persistence.Services;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.DocumentType;
using RENNOTIA.Valtelix.Application.Enums.WareHouse;
using RENNOTIA.Valtelix.Application.Enums.Sale.DocumentType;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Store;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.WareHouse;

internal sealed class DocumentTypeRepository(IConnectionContext connectionContext)
    : GenericRepository(connectionContext), IDocumentTypeRepository
{
    public async Task InsertAsync(DocumentType entity)
    {
        // Code assignment matches the DefaultSummary insert: a Code of zero or less becomes
        // MAX(Code)+1 from FactorTypes, or 1 on an empty table. Each column pairs with a
        // differently named property, e.g. CodeMoadel takes @ParentCode. IsDoEditCode is always
        // written as the literal 1 and has no property.
        var sql = $"""
                   {(entity.Code <= 0 ? " SET @Code = (SELECT ISNULL(MAX(Code),0)+1 FROM FactorTypes ) " : "")}
                   INSERT INTO FactorTypes( 
                      Code,
                      Name,
                      CodeMoadel,
                      NoeeGardesh,
                      SabtSanad,
                      StateMojodi,
                      Tozihat,
                      IsDoEditCode,
                      Moain_no_In,
                      Hesab_No_In,
                      Moain_no_Out,
                      Hesab_No_Out,
                      Moain_No_Tamam,
                      Hesab_No_Tamam,
                      Moain_No_TarafH,
                      CodeSanadMabna ,
                      Active,
                      BaseRequire,
                      IrTaxType,
                      IrTaxTmpl,
                      CanChangeBaseTarafH,
                      OlnlyUpdated_Mabna) 
                   VALUES (
                      @Code,
                      @Name,
                      @ParentCode,
                      @StateInOut,
                      @IsDocumentable,
                      @IsInventoryEffectable,
                      @Summary,
                      1,
                      @InventorySubsidiaryAccountCode,
                      @InventoryDetailAccountCode,
                      @InOutSubsidiaryAccountCode,
                      @InOutDetailAccountCode,
                      @ActualCostSubsidiaryAccountCode,
                      @ActualCostDetailAccountCode,
                      @CorrespondentSubsidiaryAccountCode,
                      @BaseTypeCode,
                      @IsActive,
                      @IsBaseRequire,
                      @TaxPayersInvoiceType,
                      @TaxPayersInvoiceTemplate,
                      @IsBaseCorrespondentChangable,
                      @IsOnlyConfirmedBaseFetchable)
                   """;

        // Code is an output parameter, so a generated code is copied back into entity.Code once
        // the insert has run.
        await _connectionContext.ExecuteAsync(sql, new DynamicParameters(entity).Output(entity, x => x.Code));
    }

    public async Task UpdateAsync(DocumentType entity)
    {
        // Every inserted column except Code, Active and IsDoEditCode is rewritten from the entity,
        // so an update does not change whether a type is active. The WHERE uses @Code, so an
        // unknown code changes no rows.
        const string sql = """
                           UPDATE FactorTypes 
                           SET Name = @Name,
                               CodeMoadel = @ParentCode,
                               NoeeGardesh = @StateInOut,
                               SabtSanad = @IsDocumentable,
                               StateMojodi = @IsInventoryEffectable,
                               Tozihat = @Summary,
                               Moain_no_In = @InventorySubsidiaryAccountCode,
                               Hesab_No_In = @InventoryDetailAccountCode,
                               Moain_no_Out = @InOutSubsidiaryAccountCode,
                               Hesab_No_Out = @InOutDetailAccountCode,
                               Moain_No_Tamam = @ActualCostSubsidiaryAccountCode,
                               Hesab_No_Tamam = @ActualCostDetailAccountCode,
                               Moain_No_TarafH = @CorrespondentSubsidiaryAccountCode,
                               CodeSanadMabna = @BaseTypeCode,
                               BaseRequire = @IsBaseRequire,
                               IrTaxType = @TaxPayersInvoiceType,
                               IrTaxTmpl = @TaxPayersInvoiceTemplate,
                               CanChangeBaseTarafH = @IsBaseCorrespondentChangable,
                               OlnlyUpdated_Mabna = @IsOnlyConfirmedBaseFetchable
                           WHERE Code = @Code
                           """;

        await _connectionContext.ExecuteAsync(sql, new DynamicParameters(entity));
    }

    public async Task DeleteAsync(int code)
    {
        var sql = $"""
                   DELETE FROM FactorTypes WHERE Code = {code}
                   """;

        await _connectionContext.ExecuteAsync(sql);
    }

    /// <summary>
    /// GetSql with a code narrows the detail query to that type. QueryFirstOrDefaultAsync returns
    /// null when no row matches, including a type whose parent is missing from
    /// v_MoadelBaFactorTypes, since that join is inner.
    /// </summary>
    public async Task<DocumentTypeDto?> GetAsync(int code)
    {
        var sql = GetSql(code);
        return await _connectionContext.QueryFirstOrDefaultAsync<DocumentTypeDto>(sql);
    }

    /// <summary>
    /// isSale true keeps types whose parent has IsAnbar = 0, false keeps IsAnbar = 1, and null
    /// keeps all. filter, pageNo and sort are handed to the base GetAllAsync.
    /// </summary>
    public async Task<ResultSet<DocumentTypeDto>> GetAllAsync(bool? isSale = default, string? filter = default, string? sort = default, int pageNo = 0)
    {
        var sql = GetSql(isSale: isSale);
        return await GetAllAsync<DocumentTypeDto>(sql, filter, pageNo, sort);
    }

    public async Task<ResultSet<DocumentTypeParentDto>> GetParentItemsAsync(bool? isSale = default)
    {
        // IsSale is computed as 1 exactly when IsAnbar is 0. A given isSale becomes an IsAnbar
        // condition through Not() and ToByte(), and the result is written into the SQL text as a
        // literal.
        var sql = $"""
                   SELECT Code
                         ,Name
                         ,StateInOut = NoeeGardesh
                         ,IsDocumentable = SabtSanad
                         ,IsInventoryEffectable = StateMojodi
                         ,IsSale = CASE WHEN IsAnbar = 0 THEN 1 ELSE 0 END
                     FROM v_MoadelBaFactorTypes
                     WHERE 1=1
                   {(isSale.HasValue ? $"AND IsAnbar = {isSale.Value.Not().ToByte()}" : "")}
                   """;

        return await GetAllAsync<DocumentTypeParentDto>(sql);
    }
    public async Task<ResultSet<DocumentTypeItemDto>> GetItemsAsync(bool? isSale = default, int? parentCode = default
        , StateInOut? stateInOut = default, bool? isInventoryEffectable = default
        , string? search = default, string? selectedCode = default)
    {
        // GetSortCombo builds the order from selectedCode and Name, and GetFilterCombo matches the
        // search on Code and Name. The query below is always requested as page 1.
        var sort = GetSortCombo(selectedCode, "Name");
        var filter = GetFilterCombo(search, "Code", "Name");


        // Each optional argument adds one AND condition. For example, parentCode 5 yields "AND
        // Ft.CodeMoadel=5", and a set stateInOut adds a NoeeGardesh test on its ToInt() value.
        // With all arguments null, every type that has a parent row is listed.
        var sql = $"""
                   SELECT 
                      Ft.Code,
                      Ft.Name,
                      ParentCode = Ft.CodeMoadel
                   FROM FactorTypes Ft
                   INNER JOIN v_MoadelBaFactorTypes M ON M.Code = Ft.CodeMoadel
                   WHERE 1=1
                      {(isSale.HasValue ? $"AND M.IsAnbar = {isSale.Value.Not().ToInt()}" : "")}
                      {(parentCode.HasValue ? $"AND Ft.CodeMoadel={parentCode}" : "")}
                      {(stateInOut.HasValue ? $"AND Ft.NoeeGardesh = {stateInOut.ToInt()}" : "")}
                      {(isInventoryEffectable.HasValue ? $"AND Ft.StateMojodi = {isInventoryEffectable.ToInt()}" : "")}
                   """;
        return await GetAllAsync<DocumentTypeItemDto>(sql, filter, 1, sort);
    }

    /// <summary>
    /// Picks the lowest-coded type under the parent given by the enum's integer value, counting
    /// only types whose parent exists in the view. Returns null when none match.
    /// </summary>
    public async Task<CodeNameModel?> GetTopByParentAsync(DocumentTypeParent documentTypeParent)
    {
        var sql = $"""
                   SELECT TOP 1
                      Ft.Code,
                      Ft.Name
                   FROM FactorTypes Ft
                   INNER JOIN v_MoadelBaFactorTypes Fm ON Ft.CodeMoadel = Fm.Code
                   WHERE Ft.CodeMoadel = {(int)documentTypeParent}
                   ORDER BY Ft.Code 
                   """;

        return await _connectionContext.QueryFirstOrDefaultAsync<CodeNameModel>(sql);
    }

    /// <summary>
    /// Counts FactorTypes rows with the code, so any count above zero means the code is taken.
    /// </summary>
    public async Task<bool> IsEntityExistsAsync(int code)
    {
        var sql = $"""
                   SELECT COUNT(*) FROM FactorTypes WHERE Code = {code}
                   """;

        var item = await _connectionContext.ExecuteScalarAsync<int>(sql);
        return item > 0;
    }
    /// <summary>
    /// Builds the detail query used by GetAsync and GetAllAsync. The parent join is inner, so a
    /// type needs a matching v_MoadelBaFactorTypes row to appear. The account, base-type and
    /// turnover joins are left joins, so a missing account leaves its Name null rather than
    /// dropping the row. BaseTypeParentCode comes from the base type's own parent through the Ft2
    /// and Mb joins.
    /// </summary>
    private string GetSql(int? code = default, bool? isSale = default)
    {
        // HasTurnover is 1 when at least one Factor row has State equal to the type's Code, as
        // counted by the grouped F subquery. With no such rows the left join gives null and the
        // CASE yields 0. Moain_No_TarafH and OlnlyUpdated_Mabna each feed two output columns.
        // FactorTypes is read WITH(NOLOCK), without taking shared locks.
        var sql = $"""
                   SELECT 
                      FT.Code,
                      FT.Name,
                      StateInOut = Ft.NoeeGardesh,
                      IsDocumentable = Ft.SabtSanad,
                      IsInventoryEffectable = Ft.StateMojodi,
                      ParentCode = Ft.CodeMoadel ,
                      ParentName = Ma.Name,
                      InventorySubsidiaryAccountCode = Ft.Moain_no_In,
                      InventorySubsidiaryAccountName = M1.Name,
                      InventoryDetailAccountCode = Ft.Hesab_No_In,
                      InventoryDetailAccountName = T1.Name,
                      InOutSubsidiaryAccountCode = Ft.Moain_no_Out,
                      InOutSubsidiaryAccountName = M2.Name,
                      InOutDetailAccountCode = Ft.Hesab_No_Out,
                      InOutDetailAccountName = T2.Name,
                      ActualCostSubsidiaryAccountCode = Ft.Moain_No_Tamam,
                      ActualCostSubsidiaryAccountName = M3.Name,
                      ActualCostDetailAccountCode = Ft.Hesab_No_Tamam,
                      ActualCostDetailAccountName = T3.Name,
                      CorrespondentSubsidiaryAccountCode = Ft.Moain_No_TarafH,
                      CorrespondentSubsidiaryAccountName = M4.Name,
                      IsActive = Ft.Active,
                      IsSale = CASE WHEN Ma.IsAnbar = 0 THEN 1 ELSE 0 END,
                      IsBaseRequire = ISNULL(Ft.BaseRequire,0),
                      BaseTypeCode = Ft.CodeSanadMabna,
                      BaseTypeName = Ft2.Name,
                      BaseTypeParentCode = Mb.Code,
                      OnlyConfirmedBase = Ft.OlnlyUpdated_Mabna,
                      CustomerMoainCode = Ft.Moain_No_TarafH,
                      Summary = Ft.Tozihat,
                      HasTurnover = CASE WHEN DocumentTypeCount > 0 THEN 1 ELSE 0 END,
                      IsBaseCorrespondentChangable = Ft.CanChangeBaseTarafH,
                      IsOnlyConfirmedBaseFetchable = Ft.OlnlyUpdated_Mabna,
                      TaxPayersInvoiceType = Ft.IrTaxType,
                      TaxPayersInvoiceTemplate = Ft.IrTaxTmpl
                   FROM FactorTypes FT WITH(NOLOCK)
                   INNER JOIN v_MoadelBaFactorTypes Ma ON Ma.Code = Ft.CodeMoadel 
                   LEFT JOIN Tblmoain M1 ON M1.Code = Ft.Moain_no_In
                   LEFT JOIN Tbltafzili T1 ON T1.Code = Ft.Hesab_No_In
                   LEFT JOIN Tblmoain M2 ON M2.Code = Ft.Moain_no_Out
                   LEFT JOIN Tbltafzili T2 ON T2.Code = Ft.Hesab_No_Out
                   LEFT JOIN Tblmoain M3 ON M3.Code = Ft.Moain_No_Tamam
                   LEFT JOIN Tbltafzili T3 ON T3.Code = Ft.Hesab_No_Tamam
                   LEFT JOIN Tblmoain M4 ON M4.Code = Ft.Moain_No_TarafH
                   LEFT JOIN FactorTypes Ft2 ON Ft2.Code = Ft.CodeSanadMabna 
                   LEFT JOIN v_MoadelBaFactorTypes Mb ON Mb.Code = Ft2.CodeMoadel 
                   LEFT JOIN (
                      SELECT DocumentTypeCode = State,DocumentTypeCount = COUNT(*) 
                      FROM Factor 
                      GROUP BY State
                      ) F ON Ft.Code = F.DocumentTypeCode  
                   WHERE 1=1
                   {(code.HasValue ? $"AND Ft.Code = {code}" : "")}
                   {(isSale.HasValue && isSale.Value ? "AND Ma.IsAnbar = 0" : "")}
                   {(isSale.HasValue && !isSale.Value ? "AND Ma.IsAnbar = 1" : "")}
                   """;
        return sql;
    }


}
