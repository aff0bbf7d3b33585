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
internal sealed class WareHouseDocumentRepository : BaseFactorRepository, IWareHouseDocumentRepository
{
    #region Constructors

    private readonly short _fiscalYear;
    private readonly long _branchCode;
    private readonly ITranslate _translate;

    public WareHouseDocumentRepository(IConnectionContext connectionContext, ITokenHelper tokenHelper, ITranslate translate)
        : base(connectionContext, tokenHelper, translate)
    {
        // Year and branch are fixed from the login for this instance's lifetime.
        _fiscalYear = tokenHelper.LoginInfo.CurrentYear.ToShort();
        _branchCode = tokenHelper.LoginInfo.BranchCode.ToLong();
        _translate = translate;
    }

    #region IWareHouseDocumentRepository

    /// <summary>
    /// With type 1 this returns the unit cost of the single latest receipt line, ordered by date
    /// and then insert time. Any other type returns a weighted average, SUM(amount) / SUM(qty),
    /// rounded to whole units. For example, lines of 100 for 2 and 300 for 4 give 400 / 6 = 66.67,
    /// which becomes 67. Only positive-quantity lines of the login fiscal year dated strictly
    /// before date are counted.
    /// </summary>
    public async Task<decimal> CalculatePrimeCostAsync(int type, DateTime date, long productCode, long unitCode, long? productPropertyCode)
    {
        // ORDER BY is added only alongside TOP 1. The aggregate form has no GROUP BY, so ordering
        // it by Fc.Datem would be rejected by SQL Server.
        string sql = $@"SELECT 
   {(type == 1 ? " TOP 1 PrimeCost = CAST(ROUND(Rz_SumMablagh / RZ_Qty,0) as decimal)" : "PrimeCost = CAST(ROUND(SUM(Rz_SumMablagh) / SUM(RZ_Qty),0) as decimal)")} 
FROM Factor Fc  
INNER JOIN FactorTypes Ty ON Ty.Code=Fc.State  
INNER JOIN Full_RizFactor Rz ON Rz.RZ_Factor_No=Fc.Code AND Rz.Rz_SalMali=Fc.SalMali  
INNER JOIN V_An_KalaPartProperty Ka ON Ka.Code=Rz.RZ_Code_kala AND ISNULL(Ka.CodePartProperty,0)=ISNULL(Rz.Rz_CodePartProperty,0) 
WHERE SalMali = {_fiscalYear}
   AND Ty.StateMojodi=1  
   AND Ty.NoeeGardesh=1 
   AND Rz.RZ_Code_kala = {productCode}
   AND Rz.RZ_Code_Unit = {unitCode}
   AND Rz.RZ_Qty> 0 	
   AND DateM < {date.GetSystemDateToSql()}
   {(productPropertyCode.HasValue ? $"AND ISNULL(Ka.CodePartProperty,0) = {productPropertyCode}" : "")}
{(type == 1 ? "ORDER BY Fc.Datem DESC , InsertTime DESC " : "")}   ";

        return await _connectionContext.ExecuteScalarAsync<decimal>(sql);
    }

    /// <summary>
    /// When isUpdateSumPrice is set, SumMablagh is overwritten with the same value as the cost.
    /// </summary>
    public async Task UpdatePrimeCostAsync(long itemCode, decimal primeCost, bool isUpdateSumPrice)
    {
        string sql = $@"UPDATE RizFactor SET GeymatTamamShodeh = {primeCost} 
{(isUpdateSumPrice ? $",SumMablagh = {primeCost}" : "")}
WHERE Code = {itemCode}";

        await _connectionContext.ExecuteAsync(sql);
    }

    public async Task UpdatePrimeCostFifoAsync(long itemCode)
    {
        string sql = $"EXECUTE dbo.An_SetFifoRialArtikl {itemCode}";

        await _connectionContext.ExecuteAsync(sql);
    }

    public async Task UpdatePrimeCostAvgAsync(long itemCode)
    {
        string sql = $"EXECUTE dbo.SP_AN_DoOutputPricingKala {itemCode},0";

        await _connectionContext.ExecuteAsync(sql);
    }

    /// <summary>
    /// Spreads the total production cost over the order quantity and charges this line its share,
    /// writing the same value to both cost and amount. For example, a total of 1,000,000 with
    /// T2.Qty 50 gives 20,000 per unit, and a line Qty of 10 gets 200,000. CodeType 0 takes the Ms
    /// cost, minus ZT, plus HH expenses. CodeType 1 takes Ms alone, and CodeType 2 keeps the line's
    /// own SumMablagh. Any other CodeType gives 0. When no Tl_SefareshTolid row matches, T2.Qty is
    /// NULL and both columns become NULL.
    /// </summary>
    public async Task UpdatePrimeCostProductionAsync(long itemCode)
    {
        string sql = $@"UPDATE Rz 
SET 
   GeymatTamamshodeh=(ISNULL(
       CASE 
           WHEN Tl.CodeType=0 THEN ISNULL(Ms.GeymatTamamShodeh ,0) - ISNULL(ZT.GeymatTamamShodeh,0)+ISNULL(HH.SumHazineh,0) 
           WHEN Tl.CodeType=1 THEN Ms.GeymatTamamShodeh
           WHEN Tl.CodeType=2 THEN ISNULL(Rz.SumMablagh,0) 
           ELSE 0 
       END,0)/T2.Qty)*Rz.Qty,
   SumMablagh=(ISNULL(
       CASE 
           WHEN Tl.CodeType=0 THEN ISNULL(Ms.GeymatTamamShodeh,0) - ISNULL(ZT.GeymatTamamShodeh,0)+ISNULL(HH.SumHazineh,0)
           WHEN Tl.CodeType=1 THEN Ms.GeymatTamamShodeh 
           WHEN Tl.CodeType=2 Then Isnull(Rz.SumMablagh,0) 
           ELSE 0 
       END,0)/T2.Qty)*Rz.Qty 
FROM RizFactor rz 
INNER JOIN Tl_RizSanadTolid TL ON rz.Factor_No = Tl.CodeAn_sanad AND rz.SalMali = Tl.SalmaliSanad
LEFT JOIN Tl_SefareshTolid T2 on t2.Code=Tl.CodeTolid
LEFT JOIN (
   SELECT 
       Sr.CodeTolid, 
       GeymatTamamShodeh = SUM(Rz.GeymatTamamShodeh * ISNULL(Rz.Zarib_Arz,1))  
   FROM RizFactor Rz 
   INNER JOIN Tl_RizSanadTolid Sr ON Sr.CodeAn_sanad = Rz.Factor_No AND Sr.SalmaliSanad = Rz.SalMali AND sr.CodeType = 1 
   GROUP BY Sr.CodeTolid 
)Ms ON Ms.CodeTolid = Tl.CodeTolid 
LEFT JOIN (
   SELECT 
       CodeSefaresh, 
       SumHazineh = SUM(IncDec*Hk.Qty) 
   FROM Tl_SefareshHazineKhadamat Hk 
   INNER JOIN Tl_HazinehKhadamatTypes Ht ON Ht.Code = Hk.CodeHazineKhadamat
   GROUP BY CodeSefaresh 
)HH On Hh.CodeSefaresh = Tl.CodeTolid 
LEFT JOIN (
   SELECT 
       Sr.CodeTolid, 
       GeymatTamamShodeh = SUM(Rz.SumMablagh * ISNULL(Rz.Zarib_Arz,1)) 
   FROM RizFactor Rz 
   INNER JOIN Tl_RizSanadTolid Sr ON Sr.CodeAn_sanad = Rz.Factor_No AND Sr.SalmaliSanad = Rz.SalMali AND sr.CodeType = 2 
   INNER JOIN Tl_SefareshTolid Tl ON tl.Code = sr.CodeTolid 
   INNER JOIN TL_KartStd Sd ON Sd.Code = Tl.CodeCardStd 
   INNER JOIN Factor Fc ON Fc.Code = Sd.CodesanadZayaat AND Fc.SalMali = Sd.SalMali 
   GROUP BY Sr.CodeTolid 
)ZT ON Zt.CodeTolid = Tl.CodeTolid 
WHERE rz.code = {itemCode}";

        await _connectionContext.ExecuteAsync(sql);
    }

    /// <summary>
    /// Recomputes cost as ABS(Qty * fi * Zarib_Arz) for stock lines up to toDate that have no
    /// Code_Hs_SanadAn. For example, Qty -3, fi 1000 and rate 1 give 3000. The branch filter
    /// applies only when the login branch is above 0. A null or empty productCodes list means all
    /// products.
    /// </summary>
    public async Task UpdatePrimeCostInAsync(DateTime toDate, IEnumerable<long> productCodes)
    {
        string sql = $@"UPDATE Ar 
SET 
   GeymatTamamShodeh = ABS(Rz.Qty * Rz.fi * Rz.Zarib_Arz) 
FROM RizFactor Ar 
INNER JOIN v_RizFactorLight rz ON Ar.Code = rz.Code 
WHERE Rz.DateM <= @ToDate
   AND Ar.Code_Hs_SanadAn IS NULL 
   AND rz.StateMojodi = 1 
   {(_branchCode > 0 ? $"AND Rz.CodeOwnerShobeh = {_branchCode}" : "")}
   {(productCodes is not null && productCodes.Any() ? "AND Ar.Code_kala IN (SELECT txt_value FROM dbo.Fn_ParseText2Table('" + productCodes.Join(",") + "',','))" : "")}
   AND rz.CodeMoadel NOT IN ( 
       SELECT 
           Code 
       FROM v_MoadelBaFactorTypes 
       WHERE HasManualRialAnbar = 0 
           AND StateMojodi = 1 
           AND Code <> (CASE WHEN rz.CodeMoadel = 15 AND Rz.CodeRizMabna IS NULL THEN 15 ELSE -1 END)  
   )";
        await _connectionContext.ExecuteAsync(sql, new { ToDate = toDate });
    }

    /// <summary>
    /// Lists unreferenced receipt lines of model 10 in the login year. Price is cost divided by
    /// qty, which is always positive here.
    /// </summary>
    public async Task<ResultSet<DocumentItemRialDto>> GetInListBySaleReturnAsync()
    {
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

        // Dates run newest first, while times within the same date run ascending.
        return await GetAllAsync<DocumentItemRialDto>(sql, orderBy: "DocumentDate DESC, DocumentTime");
    }

    /// <summary>
    /// PrimeCost is priced from the lines based on this one: (SUM amount - SUM discount) / SUM qty,
    /// times this line's qty. For example, derived lines of 500, discount 50 and qty 3 give 150 per
    /// unit, so a receipt qty of 4 gives 600. The INNER JOIN drops receipts that no line refers to.
    /// </summary>
    public async Task<ResultSet<DocumentItemRialDto>> GetInListBaseOnPurchaseAsync()
    {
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
   Code = rz.RZ_Code, 
   Price = Rz_GeymatTamamShodeh/ RZ_Qty,
   PrimeCost = T2.Price * rz.RZ_Qty
FROM Factor Fc  
INNER JOIN FactorTypes Ty ON Ty.Code=Fc.State  
INNER JOIN Full_RizFactor Rz ON Rz.RZ_Factor_No=Fc.Code 
                            AND Rz.Rz_SalMali = Fc.SalMali  
INNER JOIN V_An_KalaPartProperty Ka ON Ka.Code = Rz.RZ_Code_kala 
                                   AND ISNULL(Ka.CodePartProperty,0) = ISNULL(Rz.Rz_CodePartProperty,0)  
INNER JOIN (
	SELECT 
		Price = sum(SumMablagh - Takhfif_Riz) / sum(qty),
		ItemBaseCode = CodeRizMabna
	FROM RizFactor
	GROUP BY CodeRizMabna
) T2 on T2.ItemBaseCode = Rz.RZ_Code   
WHERE Fc.SalMali = {_fiscalYear} 
  AND Rz.CodeRizMabna IS NULL  
  AND Rz.RZ_Qty > 0 
  AND Ty.NoeeGardesh = 1
  AND Ty.StateMojodi = 1
  AND Ty.CodeMoadel = 12";

        return await GetAllAsync<DocumentItemRialDto>(sql, orderBy: "DocumentDate DESC, DocumentTime");
    }

    public async Task<decimal> GetPrimeCostByItemCodeAsync(long itemCode)
    {
        string sql = $"SELECT ISNULL(GeymatTamamShodeh,0) FROM RizFactor WHERE Code = {itemCode}";

        return await _connectionContext.ExecuteScalarAsync<decimal>(sql);
    }

    /// <summary>
    /// ABS drops the stored sign, so direction comes only from NoeeGardesh. The total is multiplied
    /// by the secondary unit's ZaribTabdil, which is 1 when unitCode has no secondary entry.
    /// productId is compared with the bare Shenaseh, without the property suffix the result
    /// carries. With an empty productTrackingState, only rows with a serial or an expiry date are
    /// kept.
    /// </summary>
    public async Task<ResultSet<ProductInventoryGroupedbyTrackingDto>> GetProductInventoryGroupedbyTrackingAsync(short fiscalYear, string productId, long? productPropertyCode, string productTrackingState, long unitCode, long? storeCode = null)
    {
        string sql = $@"SELECT 
   SerialNumber = ISNULL(Rz.SerialNo,''),
   Rz.ExpireDate,
   ProductId = Ka.shenaseh + ISNULL('-' + CAST(Rz.CodePartProperty as varchar),''),
   Inventory =  SUM(ABS(ISNULL(Rz.Qty,0)) * Rz.UnitRate * NoeeGardesh)  * ISNULL(U.ZaribTabdil,1)
FROM RizFactor Rz WITH(NOLOCK)
INNER JOIN Kala Ka ON Ka.Code = Rz.Code_kala 
INNER JOIN Factor Fc on fc.Code=rz.Factor_No And rz.SalMali=fc.SalMali
INNER JOIN FactorTypes ty on ty.Code=fc.State
LEFT JOIN AN_SecondaryKalaUnits U ON U.CodeKala = rz.Code_kala AND U.CodeUnit = {unitCode}
WHERE Rz.SalMali = {fiscalYear}
   AND StateMojodi = 1 
   AND ISNULL(Fc.IsEbtal,0) = 0
   AND Ka.Shenaseh = @ProductId
   {(storeCode.HasValue ? $" AND Rz.Code_Anbar = {storeCode}" : "")} 
   {(productPropertyCode.HasValue ? $" AND Rz.CodePartProperty = {productPropertyCode}" : "")}
   {(productTrackingState.IsNotEmpty() ? " AND ISNULL(State_Serialkala,'0') = @ProductTrackingState" : "AND (ISNULL(Rz.SerialNo,'') <> '' or ISNULL(Rz.ExpireDate,'') <> '')")}
   GROUP BY ISNULL(Rz.SerialNo,''),Ka.shenaseh,Rz.CodePartProperty,Rz.ExpireDate,U.ZaribTabdil";

        return await GetAllAsync<ProductInventoryGroupedbyTrackingDto>(sql, null, parameters: new { ProductId = productId, ProductTrackingState = productTrackingState });
    }

    /// <summary>
    /// For the products on document serial, sums each store's balance up to that document's date
    /// and time and keeps only negative results. TOP 1 without ORDER BY returns at most one store
    /// and product pair, and which pair is not fixed.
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
   SELECT 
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

        // dateFa + time is compared as text with DateF + InsertTime, so both must use the same
        // layout.
        return await _connectionContext.QueryAsync<ProductInventoryDto>(sql, new { FactorDateTime = dateFa + time });
    }

    /// <summary>
    /// Returns one row per product and each of its properties, or a single row with a null property
    /// when it has none. Inventory covers storeCode and InventoryAll covers every store, both up to
    /// date inclusive and both in the main unit. Products with no movement get NULL. productCodes
    /// must hold at least one code, since an empty list renders IN ().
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

    public async Task<ResultSet<WareHouseDocumentItemLongDto>> GetAllItemsAsync(bool? isSaleDocument, IEnumerable<long> serials, DateTime? fromDate, DateTime? toDate, int? documentTypeCode, bool? isCanceled, string trackingCode, short fiscalYear, string? filter = null, string? sort = null, int pageNo = 0)
    {
        var sql = GetItemsSql(fiscalYear, serials, fromDate, toDate, documentTypeCode, isCanceled, trackingCode, isSaleDocument);
        return await GetAllAsync<WareHouseDocumentItemLongDto>(sql, filter, pageNo, sort, parameters: new { TrackingCode = trackingCode });
    }

    public async Task<long> GetMaxNumberAsync(int documentTypeCode, short fiscalYear, bool isTaxPayersNumberingMethod)
    {
        // The boolean is passed to the function as 0 or 1.
        string sql = $"SELECT dbo.Fn_An_GetNewId2({documentTypeCode},{fiscalYear},{isTaxPayersNumberingMethod.ToInt()})";

        return await _connectionContext.ExecuteScalarAsync<long>(sql);
    }

    /// <summary>
    /// Item lines and settlement rows go first and the header last. All three deletes use the login
    /// fiscal year, and serials must not be empty.
    /// </summary>
    public async Task DeleteAsync(IEnumerable<long> serials)
    {
        await DeleteItemAsync(serials);
        await DeleteSettlementAsync(serials);

        string sql = $"DELETE Factor WHERE SalMali = {_fiscalYear} AND Code IN ({serials.Join(",")})";
        await _connectionContext.ExecuteAsync(sql);
    }

    /// <summary>
    /// A fiscalYear of 0 means the login year. The same rule applies to CancelAsync and
    /// GetHeaderLiteAsync.
    /// </summary>
    public async Task DeleteSettlementAsync(IEnumerable<long> serials, short fiscalYear = 0)
    {
        string sql = $"DELETE Factor_TasvehTrs WHERE Factor_Salmali = {(fiscalYear == 0 ? _fiscalYear : fiscalYear)} AND Factor_No IN ({serials.Join(",")})";

        await _connectionContext.ExecuteAsync(sql);
    }

    public async Task CancelAsync(IEnumerable<long> serials, short fiscalYear = 0)
    {
        // Cancelling also clears the accounting document link.
        string sql = $"UPDATE Factor SET IsEbtal = 1, CodeHsSanad = NULL WHERE SalMali = {(fiscalYear == 0 ? _fiscalYear : fiscalYear)} AND Code IN ({serials.Join(",")})";

        await _connectionContext.ExecuteAsync(sql);
    }

    /// <summary>
    /// Null filters are skipped, but a non-null empty list renders IN (). A document returns one
    /// row per settlement row joined to it.
    /// </summary>
    public async Task<IEnumerable<WareHouseDocumentHeaderLiteDto>> GetHeaderLiteAsync(IEnumerable<long>? serials = null, IEnumerable<int>? documentTypeCodes = null, DateTime? fromDate = null, short fiscalYear = 0)
    {
        string sql = $@"SELECT IsCertained = Fc.Gatee
      ,DocumentTypeName = Ty.Name
      ,DocumentTypeParentCode = Ty.codeMoadel
      ,PosSystemCode = Fc.CodePosSystem
      ,AccDocumentNumber = Fc.CodeHsSanad
      ,IsCertainedAccDocument = S.Gatee
      ,TrsDocumentSerial = Ts.Id_SanadTrs
      ,Number = Fc.Id 
      ,Serial = Fc.Code
      ,TaxPayersId = TaxId
      ,IsControled = Fc.IsSanadUpdated
      ,TaxPayersReference = TaxReferenceNumber
  FROM Factor Fc 
 INNER JOIN FactorTypes Ty ON Ty.Code = Fc.State 
  LEFT JOIN Factor_TasvehTrs Ts ON Ts.Factor_No = Fc.Code
                               AND Ts.Factor_Salmali = Fc.SalMali
  LEFT JOIN TblSanad S ON S.Code = Fc.CodeHsSanad AND S.SalMali = Fc.SalMali
 WHERE 1=1
   AND Fc.SalMali = {(fiscalYear == 0 ? _fiscalYear : fiscalYear)}
   {(serials != null ? "AND Fc.code IN (" + serials.Join() + ") " : "")}
   {(documentTypeCodes != null ? "AND Fc.State IN (" + documentTypeCodes.Join() + ")" : "")}
   {(fromDate.HasValue ? "AND DateM >=" + fromDate.GetSystemDateToSql() : "")}";

        return await _connectionContext.QueryAsync<WareHouseDocumentHeaderLiteDto>(@sql);
    }

    /// <summary>
    /// The incoming document's lines point through CodeRizMabna to the outgoing lines. Only the
    /// first value is read.
    /// </summary>
    public async Task<long> GetWareHouseTransferOutAsync(long inSerial)
    {
        string sql = $@"SELECT DISTINCT Rzout.Factor_No 
 FROM RizFactor RzIn WITH(NOLOCK) 
INNER JOIN RizFactor Rzout WITH(NOLOCK) ON Rzin.CodeRizMabna = Rzout.Code 
WHERE RzIn.SalMali = {_fiscalYear}
  AND RzIn.Factor_No = {inSerial}";

        return await _connectionContext.ExecuteScalarAsync<long>(sql);
    }

    public async Task<long> GetWareHouseTransferInAsync(long outSerial)
    {
        string sql = $@"SELECT DISTINCT RzIn.Factor_No 
 FROM RizFactor RzIn WITH(NOLOCK) 
INNER JOIN RizFactor Rzout WITH(NOLOCK) ON rzin.CodeRizMabna = Rzout.Code 
WHERE Rzout.SalMali = {_fiscalYear}
  AND Rzout.Factor_No = {outSerial}";

        return await _connectionContext.ExecuteScalarAsync<long>(sql);
    }

    /// <summary>
    /// Counts across every fiscal year, as do HasLinkStoreAsync and HasLinkCorrespondentAsync.
    /// </summary>
    public async Task<bool> HasLinkDocumentTypeAsync(int documentTypeCode)
    {
        string sql = $"SELECT COUNT(*) FROM Factor WHERE State = {documentTypeCode}";

        return await _connectionContext.QueryFirstOrDefaultAsync<long>(sql) > 0;
    }

    public async Task<bool> HasLinkStoreAsync(long storeCode)
    {
        string sql = $"SELECT COUNT(*) FROM RizFactor WHERE Code_Anbar = {storeCode}";

        return await _connectionContext.ExecuteScalarAsync<long>(sql) > 0;
    }

    /// <summary>
    /// A match in any of the three roles counts as a link.
    /// </summary>
    public async Task<bool> HasLinkCorrespondentAsync(long correspondentCode)
    {
        string sql = $@"SELECT COUNT(*) FROM Factor 
 WHERE BazarYab = {correspondentCode}
    OR Code_TarafH = {correspondentCode}
    OR Code_Tarafh2 = {correspondentCode}";

        return await _connectionContext.ExecuteScalarAsync<long>(sql) > 0;
    }

    /// <summary>
    /// Returns documents whose lines are based on this document's lines, from any fiscal year.
    /// Nothing is returned when this document's model is 14 or 15.
    /// </summary>
    public async Task<IEnumerable<long>> GetReferencedDocumentsAsync(long serial)
    {
        string sql = $@"SELECT DISTINCT Factor_No 
  FROM RizFactor 
 WHERE CodeRizMabna IN (
                        SELECT Rz.Code 
                          FROM RizFactor Rz
                         INNER JOIN Factor Fc ON Fc.Code = Rz.Factor_No 
                                             AND Fc.SalMali = Rz.SalMali
                         INNER JOIN FactorTypes Ty ON Ty.Code = Fc.State
                         WHERE Rz.Factor_No = {serial} 
                           AND Rz.SalMali = {_fiscalYear}
                           AND Ty.CodeMoadel <> {15}
                           AND Ty.CodeMoadel <> {14}
                       )";

        return await _connectionContext.QueryAsync<long>(sql);
    }

    public async Task UnLinkAccDocumentAsync(IEnumerable<long> serials)
    {
        string sql = $"UPDATE Factor SET CodeHsSanad = NULL WHERE salmali = {_fiscalYear} AND Code IN ({serials.Join(",")})";
        await _connectionContext.ExecuteAsync(sql);
    }

    /// <summary>
    /// True when the product's stored main unit differs from newUnitCode and any item line uses a
    /// unit linked to the product.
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

        return await _connectionContext.QueryFirstOrDefaultAsync<long>(sql) > 0;
    }

    /// <summary>
    /// Returns names of secondary units used by item lines but missing from the new list, one per
    /// line and not distinct. An empty list returns every used secondary unit.
    /// </summary>
    public async Task<IEnumerable<string>> GetLinkedDeletedProductSecondaryUnits(long productCode, IEnumerable<long> newSecondaryUnits)
    {
        string sql = $@"SELECT Un.Name 
  FROM RizFactor Rz 
 INNER JOIN AN_SecondaryKalaUnits Se ON Se.CodeKala = Rz.Code_kala 
                                    AND Rz.Code_Unit = Se.CodeUnit 
 INNER JOIN Kala_Unit Un ON Un.Code = Se.CodeUnit 
 WHERE Code_kala = {productCode}
{(newSecondaryUnits.Any() ? "AND Se.CodeUnit NOT IN (" + newSecondaryUnits.Join(",") + ") " : "")}";

        return await _connectionContext.QueryAsync<string>(sql);
    }

    public async Task<IEnumerable<string>> GetLinkedDeletedProductProperties(long productCode, IEnumerable<long> newPropertiesCode)
    {
        string sql = $@"SELECT DISTINCT Pr.Name
  FROM RizFactor Rz
 INNER JOIN An_PartProperty Pr ON Rz.CodePartProperty = Pr.Code 
 WHERE Rz.Code_Kala = {productCode}
 {(newPropertiesCode.Any() ? " AND Pr.Code NOT IN (" + newPropertiesCode.Join(",") + ")" : "")}";

        return await _connectionContext.QueryAsync<string>(sql);
    }

    /// <summary>
    /// Yields no row when the product has never been used on an item line. A null state reads as
    /// '0'.
    /// </summary>
    public async Task<string> GetLinkedProductTrackingState(long productCode)
    {
        string sql = $@"SELECT TOP 1 ISNULL(Ka.State_SerialKala,'0')
  FROM RizFactor Rz
 INNER JOIN Kala Ka ON Ka.Code = Rz.Code_kala 
 WHERE Rz.Code_kala = {productCode}";

        return await _connectionContext.QueryFirstOrDefaultAsync<string>(sql);
    }

    /// <summary>
    /// Renumbers the eligible documents one after another from startNumber, by date and then insert
    /// time. For example, a start of 100 over three documents gives 100, 101 and 102. SQL Server
    /// evaluates every SET expression against the row as it was before the update, so CodeAtf
    /// receives the previous CodeUser, not the new one. A document is eligible only if Gatee is 0,
    /// IsSanadUpdated is 0, it has no TaxReferenceNumber, and its TaxId is null or shorter than 10
    /// characters.
    /// </summary>
    public async Task SortNumbers(long startNumber, DateTime fromDate, IEnumerable<int> documentTypeCodes)
    {
        string sql = $@"UPDATE F 
SET CodeUser = NewNumber,
   Id = NewNumber,
   CodeAtf = CodeUser
FROM Factor F
INNER JOIN (
   SELECT Serial = Code,
       NewNumber = {startNumber - 1} + ROW_NUMBER() OVER (Order By DateM,InsertTime),
       FiscalYear = SalMali
   FROM Factor
   WHERE SalMali = {_fiscalYear}
       AND State IN ({documentTypeCodes.Join(",")})
       AND DateM >= {fromDate.GetSystemDateToSql()}
       AND Gatee = 0
       AND TaxReferenceNumber IS NULL
       AND LEN(ISNULL(TaxId,Space(0)))<10  
       AND IsSanadUpdated = 0
   )T ON T.Serial = F.Code AND T.FiscalYear = F.SalMali";

        await _connectionContext.ExecuteAsync(sql);
    }

    /// <summary>
    /// Previews what SortNumbers would assign. The inner query must stay identical to the one in
    /// SortNumbers, otherwise NewNumber shown here will differ from the number actually written.
    /// </summary>
    public async Task<ResultSet<SortedWareHouseDocument>> GetSortedDocuments(long startNumber, DateTime fromDate, IEnumerable<int> documentTypeCodes, string? filter = null, string? sort = null, int pageNo = 0)
    {
        string sql = $@"SELECT Serial = F.Code,
   Number = F.CodeUser,
   NewNumber = NewNumber,
   Date = F.DateM,
   Time = F.InsertTime,
   Summary = F.Tozihat,
   FiscalYear = F.SalMali,
   AccDocumentNumber = F.CodeHsSanad
FROM Factor F
INNER JOIN (
   SELECT Serial = Code,
       NewNumber = {startNumber - 1} + ROW_NUMBER() OVER (Order By DateM,InsertTime),
       FiscalYear = SalMali
   FROM Factor
   WHERE SalMali = {_fiscalYear}
       AND State IN ({documentTypeCodes.Join(",")})
       AND DateM >= {fromDate.GetSystemDateToSql()}
       AND Gatee = 0
       AND TaxReferenceNumber IS NULL
       AND LEN(ISNULL(TaxId,Space(0)))<10  
       AND IsSanadUpdated = 0
   )T ON T.Serial = F.Code AND T.FiscalYear = F.SalMali";

        return await GetAllAsync<SortedWareHouseDocument>(sql, filter, pageNo, sort);
    }

    /// <summary>
    /// Takes the latest certained document strictly before toDate, or the latest in the year when
    /// toDate is null.
    /// </summary>
    public async Task<LastCertainedWareHouseDocumentDto?> GetLastCertainedDocumentAsync(DateTime? toDate, IEnumerable<int> documentTypeCodes)
    {
        string sql = $@"SELECT TOP 1
   Number = Fc.Id,
   Date = Fc.DateM
FROM Factor Fc
INNER JOIN FactorTypes Ty ON Ty.Code = Fc.State 
WHERE State IN ({documentTypeCodes.Join(",")})
   AND Gatee = 1
   AND SalMali = {_fiscalYear}
   {(toDate.HasValue ? "AND DateM < " + toDate.GetSystemDateToSql() : "")}
ORDER BY DateM DESC,InsertTime DESC";

        return await _connectionContext.QueryFirstOrDefaultAsync<LastCertainedWareHouseDocumentDto?>(sql);
    }

    #endregion

    #region private method

    private async Task DeleteItemAsync(IEnumerable<long> serials)
    {
        string sql = $"DELETE RizFactor WHERE SalMali= {_fiscalYear} AND Factor_No IN ({serials.Join(",")})";

        await _connectionContext.ExecuteAsync(sql);
    }

    /// <summary>
    /// isSaleDocument true keeps only types whose IsAnbar is 0, false keeps only IsAnbar 1, and
    /// null keeps both. isCanceled works the same way on IsEbtal. A null or empty serials list
    /// applies no document filter.
    /// </summary>
    private string GetItemsSql(short fiscalYear, IEnumerable<long>? serials = null, DateTime? fromDate = null, DateTime? toDate = null, int? documentTypeCode = null, bool? isCanceled = null, string? trackingCode = null, bool? isSaleDocument = null)
    {
        var sql = $@"SELECT 
   [Index]=Rz.Radif,
   Code = rz_code,
   ProductCode = rz_code_kala,
   ProductId = ka_shenaseh + ISNULL('-' + CAST(rz_codepartproperty as varchar), ''),
   ProductPropertyCode = rz_codepartproperty,
   ProductName = ka_name,
   ProductSerialNumber = Rz.serialno,
   ProductBarcodeType = K.BarcodeType,
   ProductTaxInPrice = K.TaxInPrice,
   ProductCanReturn = ISNULL(K.CanReturn,1),
   ProductTaxTypeCode = Ka_TaxType,
   ProductTrackingState = ISNULL(ka_state_serialkala,'0'),
   ProductTaxId = K.TaxId,
   ProductTax = ISNULL(Tx.Tax,0),
   ProductToll = ISNULL(Tx.Toll,0),
   ProductIsServices = ka_isServices,
   ProductUnitName = F.Ka_Name_unit_base,
   ExpireDate = F.ExpireDate,
   TrackingCode = rz_active_no,
   TrackingDate = rz_active_date,
   UnitCode = rz_code_unit,
   UnitName = un_name,
   UnitDecimalCount = un_decimalcount,
   UnitRatio = F.ZaribTabdil,
   Price = rz_fi,
   MainPrice = rz_fi,
   SumPrice = rz_summablagh,
   Tax = rz_maliyat,
   Toll = rz_avarez,
   ValueAdded = rz_maliyat + rz_avarez,
   Discount = rz_takhfif_riz,
   NetPrice = rz_summablagh - rz_takhfif_riz + rz_maliyat + rz_avarez,
   Qty = abs(rz_qty),
   QtyInMainUnit = abs(rz_qty) * Rz_ZaribTabdil,
   QtyRemain = mandeh,
   Rz.Weight,
   Rz.Volume,
   Summary = rz_tozihat,
   DocumentSerial = rz_factor_no,
   DocumentNumber = Fc_Id,
   DocumentDate = Fc.DateM,
   CorrespondentName = Th.FullNameFamil,
   CorrespondentCode = FC_Code_Tarafh,
   DocumentTypeCode = Fc_State,
   DocumentTypeName = FT_Name,
   BaseCode = Rz.coderizmabna,
   StoreCode = rz_code_anbar,
   StoreName = AN_Name,
   AccDocumentNumber = rz_code_hs_sanadan,
   CurrencyTypeCode = rz_codearz,
   CurrencyTypeName = Ar.Name,
   CurrencyTypeDecimalCount = ar.decimalcount,
   CurrencyRate = F.rz_zarib_arz,
   PrimeCost = Rz_GeymatTamamShodeh,
   IsCertained = Fc.Gatee,
   IsCertainedTitle = CASE WHEN Fc.Gatee=1 THEN N'{_translate.GetValue("قطعی")}' ELSE N'{_translate.GetValue("غیرقطعی")}' END
FROM V_an_rizsanadmandeh F   
INNER JOIN RizFactor Rz ON Rz.Code = F.RZ_Code
INNER JOIN Factor Fc ON Fc.Code = F.RZ_Factor_No 
                    AND Fc.SalMali = F.Rz_SalMali
INNER JOIN v_MoadelBaFactorTypes Fm ON Fm.Code = FT_CodeMoadel
INNER JOIN TarafHV Th ON Th.Code = F.FC_Code_Tarafh  
INNER JOIN hs_arzha Ar ON Ar.Code = F.rz_codearz 
INNER JOIN Kala K ON K.Code = rz_code_kala 
OUTER APPLY (
   SELECT TOP 1 * 
   FROM ({GetProductTaxSql(fiscalYear)}) Tx
   WHERE (ISNULL(Tx.CodeFactorType,0) = F.FC_State OR Tx.CodeFactorType is null)
       AND Tx.ProductCode = F.RZ_Code_kala 
       AND (Tx.FromDate <= Fc.DateM OR Tx.FromDate is null)
       AND Tx.TaxTypeCode = Ka_TaxType
   ORDER BY FromDate DESC
   ) Tx
WHERE rz_salmali = {fiscalYear}
{(isSaleDocument.HasValue && isSaleDocument.Value ? "AND Fm.IsAnbar = 0" : "")}  
{(isSaleDocument.HasValue && !isSaleDocument.Value ? "AND Fm.IsAnbar = 1" : "")}  
{(serials is not null && serials.Any() ? "AND rz_factor_no IN (" + serials.Join() + ")" : "")}
{(fromDate.HasValue ? "AND Fc.DateM >= " + fromDate.GetSystemDateToSql() : "")}
{(toDate.HasValue ? "AND Fc.DateM <= " + toDate.GetSystemDateToSql() : "")}
{(documentTypeCode.HasValue ? $"AND Fc_State = {documentTypeCode}" : "")}
{(isCanceled.HasValue && isCanceled.Value ? $"AND Fc.IsEbtal = 1" : "")}
{(isCanceled.HasValue && !isCanceled.Value ? $"AND Fc.IsEbtal = 0" : "")}
{(trackingCode is not null ? "AND rz_active_no = @TrackingCode" : "")}";

        return sql;
    }

    public string GetProductTaxSql(short fiscalYear, long? documentTypeCode = null, DateTime? date = null)
    {
        return $@"
                SELECT ProductCode = Ka.Code
                      ,ProductName=Ka.Name
                      ,TaxTypeCode=Ka.TaxType
                      ,ProductId= Ka.Shenaseh
                      ,Tax = ISNULL(El.TaxValue, Am.Maleyat)
                      ,Toll = ISNULL(El.TollValue, Am.Avarez)
                      ,El.CodeFactorType
					  ,El.FromDate
                  FROM Kala Ka 
                  LEFT JOIN (
                             SELECT Tx.Name
                                   ,Codekala = ka.Code
                                   ,Dt.TaxValue
                                   ,Dt.TollValue
                                   ,Dt.CodeSl_Tax
                                   ,Li.CodeFactorType
								   ,FromDate
                               FROM Kala Ka 
                              INNER JOIN Sl_Tax Tx ON Ka.TaxType = Tx.Code 
                              INNER JOIN(
                                         SELECT C = RANK() OVER(PARTITION BY CodeSl_Tax ORDER BY FromDate DESC, code DESC)
                                               ,TaxValue
                                               ,TollValue
                                               ,CodeSl_Tax
                                               ,FromDate
                                           FROM Sl_DetailTax 
                                          WHERE 1=1
                                                {(date.HasValue ? " AND CAST(FromDate as Date) <= @Date " : "")}
                                        )Dt ON Dt.CodeSl_Tax = Tx.Code 
                                               {(date.HasValue ? " AND C = 1 " : "")} 
                              INNER JOIN Sl_LinkTaxFacorType Li ON Li.CodeSl_Tax = Tx.Code 
                                                                   {(documentTypeCode.ToLong() > 0 ? " AND Li.CodeFactorType = @DocumentTypeCode " : "")}
                            )El ON El.codekala = Ka.Code 
                  LEFT JOIN (
                             SELECT codetaxType = 2
                                   ,Avarez = ISNULL((
                                                     SELECT TOP 1 CAST(REPLACE(Qty, '%', SPACE(0)) as float) 
                                                       FROM Sl_DefaultElements 
                                                      WHERE 1=1
                                                            {(documentTypeCode.ToLong() > 0 ? " AND (CodeSanadType = @DocumentTypeCode or CodeSanadType IS NULL) " : "")} 
                                                        AND (SalMali = {fiscalYear} OR salmali IS NULL) 
                                                        AND CodeAmel = 1 
                                                      ORDER BY CodeSanadType DESC, SalMali DESC 
                                                   ),0)
                                   ,Maleyat = ISNULL((
                                                      SELECT TOP 1 CAST(REPLACE(Qty, '%', Space(0)) as float) 
                                                        FROM Sl_DefaultElements 
                                                       WHERE 1=1
                                                             {(documentTypeCode.ToLong() > 0 ? " AND (CodeSanadType = @DocumentTypeCode OR CodeSanadType IS NULL) " : "")} 
                                                         AND (SalMali = {fiscalYear} OR salmali IS NULL) 
                                                         AND CodeAmel = 2 
                                                       ORDER BY CodeSanadType DESC, SalMali DESC 
                                                    ),0) 
                            ) Am ON Am.codetaxType = Ka.TaxType 
            ";
    }

    #endregion

    #endregion
}
