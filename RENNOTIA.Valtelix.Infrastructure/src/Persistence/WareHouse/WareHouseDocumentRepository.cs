/*
 * Each method builds one SQL statement over the document tables (Factor, RizFactor and related
 * views) and runs it through the shared _connectionContext, either reading rows into DTOs or
 * updating rows in place. Some values are written straight into the SQL text and others are passed
 * as parameters. The fiscal year comes from the caller or from the _fiscalYear field. Each method
 * runs on its own, so no call order is needed between them.
 */
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.WareHouse;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.Inventory;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.ManualRial;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.Product;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.WareHouseDocument;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.WareHouseDocumentItem;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Infrastructure.Persistence.Base;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.WareHouse;

/// <summary>
/// مدیریت سند انبار و داده‌های مرتبط با آن
/// </summary>
internal sealed partial class WareHouseDocumentRepository : BaseFactorRepository, IWareHouseDocumentRepository
{
    #region IWareHouseDocumentRepository
    #region Update

    /// <summary>
    /// Sets GeymatTamamShodeh on the RizFactor row whose Code is itemCode. When isUpdateSumPrice is
    /// true, SumMablagh gets the same value, so a primeCost of 1500 puts 1500 in both columns.
    /// </summary>
    public async Task UpdatePrimeCostAsync(long itemCode, decimal primeCost, bool isUpdateSumPrice)
    {
        // The optional fragment starts with a comma so that it extends the SET list; when the flag
        // is false, the empty string leaves a single assignment.
        string sql = $@"UPDATE RizFactor SET GeymatTamamShodeh = @PrimeCost 
{(isUpdateSumPrice ? ",SumMablagh = @PrimeCost" : "")}
WHERE Code = {itemCode}";

        await _connectionContext.ExecuteAsync(sql, new { PrimeCost = primeCost });
    }

    /// <summary>
    /// Reads items with a positive quantity and a null CodeRizMabna from current-year documents
    /// whose type has NoeeGardesh = 1, StateMojodi = 1 and CodeMoadel = 10.
    /// </summary>
    public async Task<ResultSet<DocumentItemRialDto>> GetInListBySaleReturnAsync()
    {
        // In ProductId, '-' + NULL yields NULL, so ISNULL drops the suffix for items without a
        // property code. Price divides prime cost by quantity, for example 3000 / 4 = 750, and the
        // RZ_Qty > 0 filter keeps the divisor nonzero.
        var sql = $@"SELECT ProductId = Ka_Shenaseh + ISNULL('-' + CAST(rz_codepartproperty as varchar), ''),  
   ProductName = Ka.NameKala,
   ProductSerialNumber = rz.SerialNo,
   ProductCode = rz.RZ_Code_kala,
   PropertyCode = CodePartProperty, 
   UnitName = rz.UN_Name,
   UnitCode = rz.RZ_Code_Unit,
   Qty = rz.RZ_Qty, 
   DocumentNumber = Fc.id, 
   DocumentDate = Fc.DateM,  
   DocumentTime = InsertTime,
   PrimeCost = rz.Rz_GeymatTamamShodeh,  
   Code = rz.RZ_Code, 
   Price = Rz_GeymatTamamShodeh/ RZ_Qty 
FROM Factor Fc  
INNER JOIN FactorTypes Ty ON Ty.Code=Fc.State  
INNER JOIN Full_RizFactor Rz ON Rz.RZ_Factor_No=Fc.Code 
                            AND Rz.Rz_SalMali = Fc.SalMali  
INNER JOIN V_An_KalaPartProperty Ka ON Ka.Code = Rz.RZ_Code_kala 
                                   AND ISNULL(Ka.CodePartProperty,0) = ISNULL(Rz.Rz_CodePartProperty,0)  
WHERE Fc.SalMali = {_fiscalYear} 
  AND Rz.CodeRizMabna IS NULL  
  AND Rz.RZ_Qty > 0 
  AND Ty.NoeeGardesh = 1
  AND Ty.StateMojodi = 1
  AND Ty.CodeMoadel = 10";

        // Newest dates come first, and rows on the same date are ordered by time ascending.
        return await GetAllAsync<DocumentItemRialDto>(sql, sort: "DocumentDate DESC, DocumentTime");
    }

    /// <summary>
    /// Totals Qty * UnitRate per store and product for the products on document serial. It counts
    /// only non-service items on documents that are not cancelled and that fall at or before dateFa
    /// + time. HAVING keeps the negative totals, and TOP 1 returns at most one of them.
    /// </summary>
    public async Task<IEnumerable<ProductInventoryDto>> GetNegativeProductInventoryBeforeFactorAsync(short fiscalYear, long serial, string dateFa, string time)
    {
        string sql = $@"SELECT TOP 1 
   StoreCode = Code_Anbar,
   StoreName = An.Name,
   Code = Code_Kala,
   Name = Ka.Name,
   InventoryAmount = SUM(CAST (Qty*UnitRate AS decimal(25,5))) 
FROM RizFactor Rf WITH(NOLOCK) 
INNER JOIN Factor Fc WITH(NOLOCK) ON Fc.Code = Rf.Factor_No 
                                 AND Rf.SalMali = Fc.SalMali
INNER JOIN FactorTypes Ft WITH(NOLOCK) ON Ft.Code = Fc.State   
INNER JOIN (
   SELECT DISTINCT 
       CodeKala = Code_Kala 
   FROM RizFactor WITH(NOLOCK)    
   WHERE Factor_No = {serial}
     AND SalMali = {fiscalYear}
   )Mo ON Rf.Code_Kala = Mo.CodeKala 
INNER JOIN Kala ka WITH(NOLOCK) ON ka.Code = Mo.CodeKala 
                               AND ISNULL(ka.Isservices,0) = 0 
INNER JOIN Anbar An ON An.Code = Code_Anbar
WHERE Fc.DateF + Fc.InsertTime <=  @FactorDateTime
  AND Fc.SalMali = {fiscalYear}
  AND Ft.StateMojodi > 0 
  AND ISNULL(Fc.IsEbtal,0) = 0 
GROUP BY Code_Anbar,An.Name, Code_Kala ,Ka.Name
HAVING SUM(CAST(Qty*UnitRate as decimal(25,5))) < 0";

        // The cutoff is compared as a joined string against DateF + InsertTime, so the ordering
        // holds only when both parts use the same fixed-width format.
        return await _connectionContext.QueryAsync<ProductInventoryDto>(sql, new { FactorDateTime = dateFa + time });
    }

    /// <summary>
    /// T lists each product once per property, with a single row holding a null PropertyCode when
    /// there are none. Mo adds stock in storeCode up to date, and Mo2 adds stock across all stores.
    /// ISNULL(..., -1) lets null property codes match each other, and products with no movements
    /// get null Inventory and InventoryAll.
    /// </summary>
    public async Task<IEnumerable<ProductInventoryAllDto>> GetProductInventoryAsync(long storeCode, short fiscalYear, DateTime date, IEnumerable<long> productCodes)
    {
        string sql = $@"SELECT
   T.ProductCode,
   T.PropertyCode,
   T.MainUnitCode,
   Mo.Inventory,
   Mo2.InventoryAll,
   StoreCode = {storeCode}
FROM(
   SELECT 
       ProductCode = Ka.Code,
       MainUnitCode = Ka.Unit,
       PropertyCode = Pr.Code
   FROM Kala Ka
   LEFT JOIN An_PartProperty Pr ON Pr.CodeKala = Ka.Code
) T
LEFT JOIN(
   SELECT
       ProductCode = Code_kala,
       PropertyCode = CodePartProperty,
       Inventory = SUM(QtyMain)
   FROM v_RizFactorLight Rz 
   INNER JOIN Kala Ka ON Ka.Code = Rz.Code_kala 
   INNER JOIN Kala_Unit Un ON Un.Code = Ka.Unit 
   WHERE StateMojodi = 1 
       AND ISNULL(IsEbtal,0) = 0 
       AND Rz.SalMali = {fiscalYear}
       AND ISNULL(Ka.Isservices,0) = 0 
       AND DateM <= @Date
       AND Code_Anbar = {storeCode}
   GROUP BY Code_kala,CodePartProperty   
) Mo ON Mo.ProductCode = T.ProductCode AND ISNULL(Mo.PropertyCode,-1) = ISNULL(T.PropertyCode,-1)
LEFT JOIN (
   SELECT
       ProductCode = Code_kala,
       PropertyCode = CodePartProperty,
       InventoryAll = SUM(QtyMain)
   FROM v_RizFactorLight Rz 
   INNER JOIN Kala Ka ON Ka.Code = Rz.Code_kala 
   INNER JOIN Kala_Unit Un ON Un.Code = Ka.Unit 
   WHERE StateMojodi = 1 
       AND ISNULL(IsEbtal,0) = 0 
       AND Rz.SalMali = {fiscalYear}
       AND ISNULL(Ka.Isservices,0) = 0 
       AND DateM <= @Date
   GROUP BY Code_kala,CodePartProperty   
) Mo2 ON Mo2.ProductCode = T.ProductCode AND ISNULL(Mo2.PropertyCode,-1) = ISNULL(T.PropertyCode,-1)
WHERE T.ProductCode IN ({productCodes.Join(",")})";

        return await _connectionContext.QueryAsync<ProductInventoryAllDto>(sql, new { Date = date });
    }

    /// <summary>
    /// Returns whatever Fn_An_GetNewId2 yields for the document type, year and numbering flag.
    /// </summary>
    public async Task<long> GetMaxNumberAsync(int documentTypeCode, short fiscalYear, bool isTaxPayersNumberingMethod)
    {
        string sql = $"SELECT dbo.Fn_An_GetNewId2({documentTypeCode},{fiscalYear},{isTaxPayersNumberingMethod.ToInt()})";

        return await _connectionContext.ExecuteScalarAsync<long>(sql);
    }

    /// <summary>
    /// Marks the documents cancelled and clears CodeHsSanad. A fiscalYear of 0, the default, falls
    /// back to _fiscalYear.
    /// </summary>
    public async Task CancelAsync(IEnumerable<long> serials, short fiscalYear = 0)
    {
        string sql = $"UPDATE Factor SET IsEbtal = 1, CodeHsSanad = NULL WHERE SalMali = {(fiscalYear == 0 ? _fiscalYear : fiscalYear)} AND Code IN ({serials.Join(",")})";

        await _connectionContext.ExecuteAsync(sql);
    }

    /// <summary>
    /// Returns true when RizFactor rows exist for the product whose unit is linked to it in
    /// LinkKala_Unit, while the product's current Unit differs from newUnitCode.
    /// </summary>
    public async Task<bool> HasLinkedProductMainUnit(long productCode, long newUnitCode)
    {
        string sql = $@"   SELECT COUNT(*)
     FROM RizFactor T1
    INNER JOIN LinkKala_Unit T2 ON T2.CodeUnit = T1.Code_Unit AND T2.CodeKala = T1.Code_kala 
    INNER JOIN Kala T3 ON T3.Code = T1.Code_kala 
    INNER JOIN Kala_Unit Un ON Un.Code = T2.CodeUnit
    WHERE T1.Code_Kala = {productCode} 
      AND T3.Unit <> {newUnitCode}";

        // COUNT(*) always yields one row, and the comparison turns that count into the result.
        return await _connectionContext.QueryFirstOrDefaultAsync<long>(sql) > 0;
    }

    #endregion

    #endregion
}
