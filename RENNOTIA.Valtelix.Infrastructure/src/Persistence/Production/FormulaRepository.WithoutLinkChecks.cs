/*
 * Stores and reads production formulas with Dapper: a header row in Tl_Formula, item rows in
 * Tl_RizFormula, and cost rows in Tl_FormulHazineKhadamat, with each item and cost row tied to its
 * header through CodeFormul. Item rows are split into supply and waste lines by the IsMahsul flag.
 * Each insert works out its key as MAX(Code)+1 inside the statement and writes it back to the
 * entity. A new formula must therefore be inserted first, so its written-back Serial can be set as
 * FormulaSerial on its item and cost entities. Reads build SQL text by adding optional conditions
 * after WHERE 1=1, and list queries go to the inherited GetAllAsync along with their filter, page
 * and sort values.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using Dapper;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Production;
using RENNOTIA.Valtelix.Application.DTOs.Production.Formula;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Production.FormulaAggregate;
using RENNOTIA.Shared.Kernel;
using Utils;


namespace RENNOTIA.Valtelix.Infrastructure.Persistence.Production
{
   /// <summary>
   /// Maps the entities' English property names onto the table's own column names through SQL
   /// aliases and parameter names, so a renamed property must be renamed in the matching SQL as
   /// well.
   /// </summary>
   internal sealed class FormulaRepository : GenericRepository, IFormulaRepository
   {
      /// <summary>
      /// Used only by InsertLogAsync, to find the current user's code.
      /// </summary>
      private readonly ITokenHelper _tokenHelper;
      private readonly ITranslate _translate;

      public FormulaRepository(
         IConnectionContext connectionContext,
         ITokenHelper tokenHelper,
         ITranslate translate
         ) : base(connectionContext)
      {
         _tokenHelper = tokenHelper;
         _translate = translate;
      }


      public async Task InsertAsync(Formula entity)
      {
         var sql = $@"{(entity.Serial <= 0 ? "SET @Serial = (SELECT ISNULL(MAX(Code),0)+1 FROM Tl_Formula)" : "")}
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

         // Output marks Serial as an input-output parameter, so Dapper copies the value the
         // statement used back into entity.Serial after it runs.
         await _connectionContext.ExecuteAsync(
            sql,
            new DynamicParameters(entity)
            .Output(entity, x => x.Serial));
      }

      /// <summary>
      /// A new Code is always computed here, so any Code already on the entity is replaced. Index
      /// goes into Radif and IsWaste goes into IsMahsul.
      /// </summary>
      public async Task InsertDetailAsync(FormulaDetail entity)
      {
         var sql = @$"SET @Code = (SELECT ISNULL(MAX(Code),0)+1 FROM Tl_RizFormula )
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

         // Writes the computed Code back into entity.Code, so later calls to UpdateDetailAsync or
         // DeleteDetailAsync can address this row.
         await _connectionContext.ExecuteAsync(
            sql,
            new DynamicParameters(entity)
               .Output(entity, x => x.Code));
      }

      /// <summary>
      /// Works like InsertDetailAsync: CostTypeCode goes into CodeHazineKhadamat, Amount goes into
      /// Qty, and the new Code is written back into the entity.
      /// </summary>
      public async Task InsertCostAsync(FormulaCost entity)
      {
         var sql = @$"SET @Code = (SELECT ISNULL(MAX(Code),0)+1 FROM Tl_FormulHazineKhadamat )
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
            sql,
            new DynamicParameters(entity)
               .Output(entity, x => x.Code));
      }

      /// <summary>
      /// Serial is used only to find the row, so it cannot be changed here. RegDate and RegDateM
      /// are not in the SET list, so they keep the values set at insert.
      /// </summary>
      public async Task UpdateAsync(Formula entity)
      {
         var sql = @$"UPDATE Tl_Formula
SET CodePartProp = @ProductPropertyCode,
   Name = @Name,
   CodeKala = @ProductCode,
   CodeUnit = @UnitCode,
   Tozihat = @Summary,
   CodeAnbar = @StoreCode,
   Version = @Version
WHERE Code = @Serial";

         // Dapper binds the entity's properties to the @ names, so each SQL name must match a
         // property.
         await _connectionContext.ExecuteAsync(sql, entity);
      }

      /// <summary>
      /// Only the columns listed here change. CodeFormul, Radif and IsMahsul keep their inserted
      /// values, so a line cannot move to another formula or switch between supply and waste this
      /// way.
      /// </summary>
      public async Task UpdateDetailAsync(FormulaDetail entity)
      {
         var sql = @$"UPDATE Tl_RizFormula
SET CodeAnbar = @StoreCode,
   CodeKala = @ProductCode,
   CodeUnit = @UnitCode,
   Qty = @Qty,
   Price = @Price,
   Tozihat = @Summary,
   CodePartProperty = @ProductPropertyCode,
   AbsorptionPercent = @AbsorptionPercent
WHERE Code = @Code";

         await _connectionContext.ExecuteAsync(sql, entity);
      }

      public async Task UpdateCostAsync(FormulaCost entity)
      {
         var sql = @$"UPDATE Tl_FormulHazineKhadamat
SET CodeHazineKhadamat = @CostTypeCode,
   Qty = @Amount,
   Tozihat = @Summary
WHERE Code = @Code";

         await _connectionContext.ExecuteAsync(sql, entity);
      }


      /// <summary>
      /// This statement touches only Tl_Formula. Its item and cost rows are deleted by
      /// DeleteAllDetailAsync and DeleteAllCostAsync.
      /// </summary>
      public async Task DeleteAsync(long serial)
      {
         var sql = $"DELETE Tl_Formula WHERE Code = {serial}";
         await _connectionContext.ExecuteAsync(sql);
      }

      public async Task DeleteDetailAsync(long serial, long detailCode)
      {
         // Both codes must match, so a detail code that belongs to a different formula deletes
         // nothing.
         var sql = $"DELETE Tl_RizFormula WHERE Code = {detailCode} AND CodeFormul = {serial}";
         await _connectionContext.ExecuteAsync(sql);
      }

      /// <summary>
      /// With isWaste null, no IsMahsul condition is added and every item row of the formula is
      /// deleted. Otherwise only the rows whose IsMahsul matches the converted flag are deleted.
      /// </summary>
      public async Task DeleteAllDetailAsync(long serial, bool? isWaste = null)
      {
         var sql = @$"DELETE Tl_RizFormula 
WHERE CodeFormul = {serial} 
   {(isWaste != null ? $"AND IsMahsul = {TextExtensions.ToInt(isWaste, -1)}" : "")}   ";

         await _connectionContext.ExecuteAsync(sql);
      }

      public async Task DeleteCostAsync(long serial, long costCode)
      {
         var sql = $"DELETE Tl_FormulHazineKhadamat WHERE Code = {costCode} AND CodeFormul = {serial}";
         await _connectionContext.ExecuteAsync(sql);
      }

      public async Task DeleteAllCostAsync(long serial)
      {
         var sql = $"DELETE Tl_FormulHazineKhadamat WHERE CodeFormul = {serial}";
         await _connectionContext.ExecuteAsync(sql);
      }


      public async Task<FormulaDto> GetAsync(long serial)
      {
         // ProductName uses the property name when a matching An_PartProperty row exists, and the
         // product name otherwise. ProductId adds '-' and CodePartProp after shenaseh: shenaseh
         // A10 with property 3 gives A10-3, while a NULL property makes the suffix NULL, ISNULL
         // turns it into an empty string, and the result is A10.
         var sql = @$"SELECT 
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

         // The inner joins to Kala and Kala_Unit drop a formula whose product or unit row is
         // missing, and then the result is null.
         return await _connectionContext.QueryFirstOrDefaultAsync<FormulaDto>(sql);
      }

      /// <summary>
      /// Filters only by row code, with no IsMahsul condition, so a waste line is also returned if
      /// its code is passed.
      /// </summary>
      public async Task<FormulaSupplyDto> GetSupplyAsync(long detailCode)
      {
         var sql = GetDetailSql(detailCode: detailCode);
         return await _connectionContext.QueryFirstOrDefaultAsync<FormulaSupplyDto>(sql);
      }

      public async Task<ResultSet<FormulaDto>> GetAllAsync(
         long? productCode,
         long? productPropertyCode,
         string? filter = null,
         string? sort = null,
         int pageNo = -1)
      {
         // Same projection as GetAsync. With both codes null, every formula is listed, before the
         // inherited filter and paging are applied.
         var sql = @$"SELECT 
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
   {(productCode != null ? $"AND Fr.CodeKala = {productCode}" : "")}
   {(productPropertyCode != null ? $"AND Fr.CodePartProp = {productPropertyCode}" : "")}";

         return await GetAllAsync<FormulaDto>(sql, filter, pageNo, sort);
      }

      public async Task<ResultSet<FormulaSupplyDto>> GetAllSupplyAsync(long serial)
      {
         // isWaste false adds IsMahsul = 0, which gives only the supply lines of the formula.
         var sql = GetDetailSql(serial, false);
         return await GetAllAsync<FormulaSupplyDto>(sql);
      }

      public async Task<ResultSet<FormulaWasteDto>> GetAllWasteAsync(long serial)
      {
         // isWaste true adds IsMahsul = 1, which gives only the waste lines.
         var sql = GetDetailSql(serial, true);
         return await GetAllAsync<FormulaWasteDto>(sql);
      }

      public async Task<ResultSet<FormulaCostDto>> GetAllCostAsync(long serial)
      {
         // The inner join to Tl_HazinehKhadamatTypes leaves out cost rows whose type code has no
         // matching row.
         var sql = @$"SELECT
   Rf.Code,
   Amount = Qty,
   Summary = Rf.Tozihat,
   CostTypeCode = CodeHazineKhadamat,
   CostTypeName = T.Name
FROM Tl_FormulHazineKhadamat Rf
INNER JOIN Tl_HazinehKhadamatTypes T ON T.Code = Rf.CodeHazineKhadamat
WHERE Rf.CodeFormul = {serial}";
         return await GetAllAsync<FormulaCostDto>(sql);
      }

      public async Task<ResultSet<FormulaItemDto>> GetItemsAsync(long productCode, long? productPropertyCode, string? search = null, string? selectedCode = null)
      {
         // The sort and filter are built by inherited helpers from selectedCode and search, using
         // the same Serial and Name aliases that the query below produces.
         var sort = GetSortCombo(selectedCode, "Name", "Serial");
         var filter = GetFilterCombo(search, "Serial", "Name");

         var sql = @$"SELECT 
   Serial = Code,
   Name = Name
FROM Tl_Formula
WHERE 1=1
   AND CodeKala = {productCode}
   {(productPropertyCode != null ? $"AND CodePartProp = {productPropertyCode}" : "")}";
         return await GetAllAsync<FormulaItemDto>(sql, filter, 1, sort);
      }

      public async Task<ResultSet<FormulaProductDto>> GetProductItemsAsync(long? storeCode = null, string? search = null, string? selectedCode = null)
      {
         var sort = GetSortCombo(selectedCode, "ProductName", "ProductId");
         var filter = GetFilterCombo(search, "ProductId", "ProductName");

         // DISTINCT lists each product and property pair once, however many formulas share it. The
         // unit comes from the product's own Ka.Unit, not from the formula's CodeUnit.
         var sql = @$"SELECT DISTINCT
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
{(storeCode != null ? $"INNER JOIN Anbar An ON An.Code = {storeCode}" : "")}
{(storeCode != null ? "LEFT JOIN An_linkKalaAnbar Li ON Li.Codekala = Ka.Code AND Li.CodeAnbar = An.Code " : "")}
WHERE 1=1
   {(storeCode != null ? " AND Li.Codekala IS NOT NULL OR ISNULL(An.IsAllKalacredit,0)=1" : "")}";
         return await GetAllAsync<FormulaProductDto>(sql, filter, 1, sort);
      }

      /// <summary>
      /// Returns one more than the highest Code, or 1 when the table is empty. This is the same
      /// value InsertAsync would assign at that moment.
      /// </summary>
      public async Task<long> GetMaxSerialAsync()
      {
         var sql = "SELECT ISNULL(MAX(Code),0)+1 FROM Tl_Formula";
         return await _connectionContext.ExecuteScalarAsync<long>(sql);
      }

      public async Task InsertLogAsync(string description, string operationName, string keyValue)
      {
         // With no login info, the log is written with user code 0. The log key name is Serial,
         // and the entity label is a translated text.
         var loginInfo = _tokenHelper.LoginInfo;
         await InsertGeneralLogAsync(
            description,
            operationName,
            loginInfo == null ? 0 : TextExtensions.ToInt(loginInfo.UserCode, -1),
            keyValue,
            "Serial",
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
         // Lists document item rows matching the fixed conditions on Fc.IsEbtal, Ft.NoeeGardesh,
         // Ft.StateMojodi and Ka.IsServices that have no CodeRizIn, limited to the given fiscal
         // year. Qty is returned as an absolute value.
         var sql = @$"SELECT DISTINCT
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
   {(storeCode != null ? $"AND Rz.Code_Anbar = {storeCode}" : "")}
   {(documentTypeCode != null ? $"AND Fc.State = {documentTypeCode}" : "")}
   {(fromDate != null ? "AND CAST(Fc.DateM as date) >= " + fromDate.GetSystemDateToSql() : "")}
   {(toDate != null ? "AND CAST(Fc.DateM as date) <= " + toDate.GetSystemDateToSql() : "")}
   {(documentItemCodes != null && documentItemCodes.Any() ? "AND Rz.Code IN (" + documentItemCodes.Join(",") + ")" : "")}";
         return await GetAllAsync<FormulaDocumentItemDto>(sql, null, 0);
      }

      /// <summary>
      /// All three filters are optional and can be combined; with none, every item row of every
      /// formula is returned. The inner joins to Anbar, Kala_Unit, Kala and Kala_Grp leave out rows
      /// that lack any of those matches.
      /// </summary>
      private string GetDetailSql(long? serial = null, bool? isWaste = null, long? detailCode = null)
      {
         var sql = @$"SELECT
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
   {(serial != null ? $"AND Rf.CodeFormul = {serial}" : "")}
   {(isWaste != null ? "AND IsMahsul = " + (isWaste.Value ? "1" : "0") : "")}
   {(detailCode != null ? $"AND Rf.Code = {detailCode}" : "")}";

         return sql;
      }
   }
}
