/*
 * Stores and reads FactorTypes rows, mapping the entity's English property names onto the table's
 * columns on insert and update and aliasing them back in queries. GetAsync and GetAllAsync share
 * the SELECT built by GetSql. It joins the parent view v_MoadelBaFactorTypes, the account tables
 * for each account column, the base type and its parent, and a per-type count of Factor rows.
 * Combo lookups select only code and name columns. Their filter, sort and page come from the
 * inherited helpers and GetAllAsync.
 */
using Dapper;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Sale;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.DocumentType;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Domain.Entities.Store;
using System.Threading.Tasks;
using RENNOTIA.Valtelix.Application.Enums.WareHouse;
using RENNOTIA.Valtelix.Application.Enums.Sale.DocumentType;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.WareHouse;

internal sealed class DocumentTypeRepository(IConnectionContext connectionContext) : GenericRepository(connectionContext), IDocumentTypeRepository
{
    public async Task InsertAsync(DocumentType entity)
    {
        // A Code of zero or below becomes MAX(Code)+1 over FactorTypes in the same batch, so the
        // first type gets 1. IsDoEditCode has no entity property and is written as the literal 1.
        string sql = (entity.Code <= 0 
                      ?  " SET @Code = (SELECT ISNULL(MAX(Code),0)+1 FROM FactorTypes ) " 
                                   : "")
                     + """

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

        // Output copies the final @Code back onto entity.Code, so a generated number reaches the
        // caller.
        var parameters = new DynamicParameters(entity).Output(entity, x => x.Code);
        await _connectionContext.ExecuteAsync(sql, parameters);
    }

    public async Task UpdateAsync(DocumentType entity)
    {
        // Every mapped column is rewritten except Active and IsDoEditCode, which keep their stored
        // values. Rows are matched by Code alone.
        string sql =
            """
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
        // Deletion matches on Code only; a code with no row affects nothing.
        string sql = $"DELETE FROM FactorTypes WHERE Code = {code}";

        await _connectionContext.ExecuteAsync(sql);
    }

    public async Task<DocumentTypeDto> GetAsync(int code)
    {
        // QueryFirstOrDefault maps the first row of the code-filtered query, or returns null when
        // no type has that code.
        string sql = GetSql(code);

        return await _connectionContext.QueryFirstOrDefaultAsync<DocumentTypeDto>(sql);
    }

    public async Task<ResultSet<DocumentTypeDto>> GetAllAsync(bool? isSale = null, string? filter = null, string? sort = null, int pageNo = 0)
    {
        // isSale true keeps types whose parent row has IsAnbar = 0, false keeps IsAnbar = 1, and
        // null keeps both. The inherited GetAllAsync then applies filter, sort and page.
        string sql = GetSql(isSale: isSale);

        return await GetAllAsync<DocumentTypeDto>(sql, filter, pageNo, sort);
    }

    public async Task<ResultSet<DocumentTypeParentDto>> GetParentItemsAsync(bool? isSale = null)
    {
        // IsSale is the inverse of IsAnbar. The optional clause applies Not before ToInt, so
        // isSale true becomes IsAnbar = 0. WHERE 1=1 lets that clause begin with AND.
        string sql = 
            """
            SELECT Code
                  ,Name
                  ,StateInOut = NoeeGardesh
                  ,IsDocumentable = SabtSanad
                  ,IsInventoryEffectable = StateMojodi
                  ,IsSale = CASE WHEN IsAnbar = 0 THEN 1 ELSE 0 END
              FROM v_MoadelBaFactorTypes
              WHERE 1=1

            """ 
            + 
            (isSale.HasValue? $"AND IsAnbar = {isSale.Value.Not().ToInt()}": "");

        // The parent list is fetched with no filter or sort and with page number 0.
        return await GetAllAsync<DocumentTypeParentDto>(sql, null, 0);
    }

    public async Task<ResultSet<DocumentTypeItemDto>> GetItemsAsync(
        bool? isSale = null,
        int? parentCode = null,
        StateInOut? stateInOut = null,
        bool? isInventoryEffectable = null,
        string? search = null,
        string? selectedCode = null)
    {
        // selectedCode and search become sort and filter strings through the inherited combo
        // helpers. GetAllAsync applies them, not the SQL below.
        string sort = GetSortCombo(selectedCode);
        string filter = GetFilterCombo(search);
        // Each non-null argument adds one AND clause after WHERE 1=1. For example, isSale false
        // with parentCode 5 yields AND M.IsAnbar = 1 AND Ft.CodeMoadel=5. The inner join drops
        // types whose parent is missing from the view.
        string sql = $"""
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

        // The page number is fixed at 1 here, where GetParentItemsAsync passes 0.
        return await GetAllAsync<DocumentTypeItemDto>(sql, filter, 1, sort);
    }

    public async Task<CodeNameModel?> GetTopByParentAsync(DocumentTypeParent documentTypeParent)
    {
        // The enum's integer value selects the parent, and TOP 1 with ORDER BY Ft.Code picks its
        // lowest-coded type. The result is null when that parent has no types in the view join.
        string sql = $"""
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

    public async Task<bool> IsEntityExistsAsync(int code)
    {
        // COUNT(*) always yields one row, so an absent code gives 0 and returns false.
        string sql = $"SELECT COUNT(*) FROM FactorTypes WHERE Code = {code}";

        var count = await _connectionContext.ExecuteScalarAsync<int>(sql);
        return count>0;
    }

    /// <summary>
    /// code and isSale are independent optional filters; with both null the query returns every
    /// type.
    /// </summary>
    private string GetSql(int? code = null, bool? isSale = null)
    {
        // The four Tblmoain and three Tbltafzili joins are LEFT, so an empty account column keeps
        // the row with a null name. The parent-view join is INNER and drops types without a
        // parent. Ft2 and Mb give the base type's name and its parent code. The derived table
        // counts Factor rows per State. Three rows with State 12 make type 12 report HasTurnover
        // 1, and a type with none gets a null count and 0. Both OnlyConfirmedBase and
        // IsOnlyConfirmedBaseFetchable read OlnlyUpdated_Mabna. CustomerMoainCode repeats
        // Moain_No_TarafH.
        return $"""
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
                {(isSale.HasValue && isSale.Value ? $"AND Ma.IsAnbar = 0" : "")}
                {(isSale.HasValue && !isSale.Value ? $"AND Ma.IsAnbar = 1" : "")}
                """;
    }
}
