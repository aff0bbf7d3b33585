/*
 * Reads and writes warehouse document data held in Factor headers, RizFactor lines and
 * Factor_TasvehTrs rows. Every method builds a SQL string and runs it through the shared
 * _connectionContext. The constructor caches the login's year and branch, and many statements
 * filter SalMali on that cached year unless the caller passes its own. Prime-cost methods work in
 * one of three ways: they compute a cost in SQL, write a supplied cost, or call a stored procedure
 * for a single line. List methods hand their SQL to the base GetAllAsync together with filter,
 * sort and paging. GetItemsSql embeds GetProductTaxSql as a derived table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Dapper;
using RENNOTIA.Valtelix.Infrastructure.Persistence.Base;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Base;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.WareHouse;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.WareHouseDocument;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.WareHouseDocumentItem;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.Inventory;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.ManualRial;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Shared.Common;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.WareHouse
{
    internal sealed partial class WareHouseDocumentRepository : BaseFactorRepository,
        IWareHouseDocumentRepository, IBaseInvoiceRepository
    {
        /// <summary>
        /// Year bound to this instance at construction. Every SalMali filter that takes no year
        /// argument uses it. DeleteSettlementAsync and GetHeaderLiteAsync fall back to it when they
        /// are passed 0.
        /// </summary>
        private readonly short _fiscalYear;
        /// <summary>
        /// Read only by UpdatePrimeCostInAsync. A value above zero limits that update to one
        /// CodeOwnerShobeh. Any other value leaves every branch in scope.
        /// </summary>
        private readonly long _branchCode;
        /// <summary>
        /// Used by GetItemsSql to fill the IsCertainedTitle labels.
        /// </summary>
        private readonly ITranslate _translate;


        /// <summary>
        /// Login info is read once here, so a later change of year or branch in the token does not
        /// reach an existing instance.
        /// </summary>
        public WareHouseDocumentRepository(IConnectionContext connectionContext, ITokenHelper tokenHelper, ITranslate translate) : base(connectionContext, tokenHelper, translate)
        {
            _fiscalYear = tokenHelper.LoginInfo.CurrentYear.ToShort(-1);
            _branchCode = tokenHelper.LoginInfo.BranchCode.ToLong(-1);
            _translate = translate;
        }

        #region private methods
        private async Task DeleteItemAsync(IEnumerable<long> serials)
        {
            // The SalMali condition means a matching serial in another year keeps its lines.
            string sql = $"DELETE RizFactor WHERE SalMali= {_fiscalYear} AND Factor_No IN ({serials.Join()})";

            await _connectionContext.ExecuteAsync(sql);
        }
        #endregion

        /// <summary>
        /// A type of 1 returns the unit cost of the latest incoming line dated strictly before
        /// date. Any other type returns the weighted average SUM(Rz_SumMablagh)/SUM(RZ_Qty) over
        /// all such lines. Example: a line of 10 units for 1000 and a later one of 30 units for
        /// 2600 give 3600/40 = 90 as the average. Type 1 gives 2600/30, rounded to 87. Only lines
        /// with StateMojodi=1, NoeeGardesh=1 and a positive qty for this product and unit count.
        /// </summary>
        public async Task<decimal> CalculatePrimeCostAsync(int type, DateTime date, long productCode, long unitCode, long? productPropertyCode)
        {
            // The ORDER BY is appended only in the TOP 1 form, because the aggregate form returns
            // one summed row and has no per-row columns to order by. When productPropertyCode is
            // null, every property of the product is mixed in. When it is set, it is compared with
            // ISNULL(...,0), so 0 selects lines that have no property.
            var sql = $@"SELECT 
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
        /// Writes a caller-supplied cost to one RizFactor row chosen by Code alone, with no year
        /// filter. The cost goes in as a parameter.
        /// </summary>
        public async Task UpdatePrimeCostAsync(long itemCode, decimal primeCost)
        {
            string sql = $"UPDATE RizFactor SET GeymatTamamShodeh = @PrimeCost WHERE Code = {itemCode}";

            await _connectionContext.ExecuteAsync(sql, new { PrimeCost = primeCost });
        }


        /// <summary>
        /// The FIFO cost is worked out entirely by the stored procedure An_SetFifoRialArtikl for
        /// the given line.
        /// </summary>
        public async Task UpdatePrimeCostFifoAsync(long itemCode)
        {
            string sql = $"EXECUTE dbo.An_SetFifoRialArtikl {itemCode}";

            await _connectionContext.ExecuteAsync(sql);
        }


        /// <summary>
        /// The average cost is worked out by SP_AN_DoOutputPricingKala. The second argument is
        /// always 0 here.
        /// </summary>
        public async Task UpdatePrimeCostAvgAsync(long itemCode)
        {
            string sql = $"EXECUTE dbo.SP_AN_DoOutputPricingKala {itemCode},0";

            await _connectionContext.ExecuteAsync(sql);
        }

        /// <summary>
        /// Recomputes one line linked through Tl_RizSanadTolid to an order in Tl_SefareshTolid. The
        /// total depends on the link's CodeType. For 0 it is Ms (type-1 lines' GeymatTamamShodeh
        /// times Zarib_Arz) minus ZT (type-2 lines' SumMablagh times Zarib_Arz reached through
        /// TL_KartStd) plus HH (SUM(IncDec*Qty) of the order's costs). For 1 it is Ms alone. For 2
        /// it is the line's own SumMablagh. Any other value gives 0. The total is spread by order
        /// Qty and scaled by line Qty. Example: CodeType 0, Ms 5000, ZT 500, HH 300, order Qty 40
        /// and line Qty 10 give (4800/40)*10 = 1200.
        /// </summary>
        public async Task UpdatePrimeCostProductionAsync(long itemCode)
        {
            // Both columns get the same expression, so afterwards SumMablagh equals
            // GeymatTamamShodeh. If no order row matches, T2.Qty is NULL and both columns become
            // NULL.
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
        /// Resets GeymatTamamShodeh to ABS(Qty * fi * Zarib_Arz) in bulk for lines of the cached
        /// year up to and including toDate. Only stock-affecting lines with no Code_Hs_SanadAn are
        /// touched. Example: Qty -4, fi 250 and Zarib_Arz 1 give 1000. Lines whose model appears in
        /// the HasManualRialAnbar = 0 list are excluded. The CASE removes code 15 from that list
        /// for a line of model 15 with no CodeRizMabna, so such lines are still updated.
        /// </summary>
        public async Task UpdatePrimeCostInAsync(DateTime toDate, IEnumerable<long> productCodes)
        {
            string sql = $@"UPDATE Ar 
SET 
   GeymatTamamShodeh = ABS(Rz.Qty * Rz.fi * Rz.Zarib_Arz) 
FROM RizFactor Ar 
INNER JOIN v_RizFactorLight rz ON Ar.Code = rz.Code 
WHERE Rz.DateM <= @ToDate
   AND Ar.SalMali = @FiscalYear
   AND Ar.Code_Hs_SanadAn IS NULL 
   AND rz.StateMojodi = 1 
   {(_branchCode > 0L ? $"AND Rz.CodeOwnerShobeh = {_branchCode}" : "")}
   {(productCodes != null && productCodes.Any() ? $"AND Ar.Code_kala IN (SELECT txt_value FROM dbo.Fn_ParseText2Table('{productCodes.Join()}',','))" : "")}
   AND rz.CodeMoadel NOT IN ( 
       SELECT 
           Code 
       FROM v_MoadelBaFactorTypes 
       WHERE HasManualRialAnbar = 0 
           AND StateMojodi = 1 
           AND Code <> (CASE WHEN rz.CodeMoadel = 15 AND Rz.CodeRizMabna IS NULL THEN 15 ELSE -1 END)  
   )";

            // Only ToDate and FiscalYear travel as parameters. Branch and product codes are
            // already inlined in the text.
            await _connectionContext.ExecuteAsync(sql, new { ToDate = toDate, FiscalYear = _fiscalYear });
        }

        /// <summary>
        /// Lists purchase items that are not based on another row and have at least one dependent
        /// row, which the INNER JOIN to T2 enforces. PrimeCost here is the sum over the dependents
        /// of SumMablagh minus Takhfif_Riz.
        /// </summary>
        public async Task<ResultSet<DocumentItemRialDto>> GetInListBaseOnPurchaseAsync()
        {
            // ProductId appends "-property" only when a property exists, because '-' + NULL is
            // NULL and ISNULL turns that into an empty string. For example "A100" becomes
            // "A100-7". Price is the per-unit prime cost: 500 over 5 units gives 100. With
            // dependents of 300 less 20 discount and 200 less 0, PrimeCost is 480. Only lines of
            // model 12 are listed.
            string sql = $@"SELECT ProductId = Ka_Shenaseh + ISNULL('-' + CAST(rz_codepartproperty as varchar), ''),  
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
   PrimeCost = T2.Price
FROM Factor Fc  
INNER JOIN FactorTypes Ty ON Ty.Code=Fc.State  
INNER JOIN Full_RizFactor Rz ON Rz.RZ_Factor_No=Fc.Code 
                            AND Rz.Rz_SalMali = Fc.SalMali  
INNER JOIN V_An_KalaPartProperty Ka ON Ka.Code = Rz.RZ_Code_kala 
                                   AND ISNULL(Ka.CodePartProperty,0) = ISNULL(Rz.Rz_CodePartProperty,0)  
INNER JOIN (
	SELECT 
		Price = sum(SumMablagh - Takhfif_Riz),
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

            return await this.GetAllAsync<DocumentItemRialDto>(sqlCommand: sql, sort: "DocumentDate DESC, DocumentTime");
        }

        /// <summary>
        /// Incoming lines of the login's fiscal year whose document model takes its prime cost by
        /// hand (HasManualRialAnbar), with their current prime cost and unit price.
        /// </summary>
        public async Task<ResultSet<DocumentItemRialDto>> GetManualListForRialAsync()
        {
            // Only the year is parameterized, so the text can stay constant. RZ_Qty > 0 keeps the
            // Price division on positive quantities: a cost of 1200 on 4 units gives 300.
            const string sql = @"SELECT ProductId = Ka_Shenaseh + ISNULL('-' + CAST(rz_codepartproperty as varchar), ''),  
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
WHERE Fc.SalMali = @FiscalYear 
  AND Rz.RZ_Qty > 0 
  AND Ty.NoeeGardesh = 1
  AND Ty.StateMojodi = 1
  AND Ty.CodeMoadel IN (SELECT Code FROM v_MoadelBaFactorTypes WHERE HasManualRialAnbar = 1)";

            return await GetAllAsync<DocumentItemRialDto>(sql, sort: "DocumentDate DESC, DocumentTime", param: new { FiscalYear = _fiscalYear });
        }



        /// <summary>
        /// A line whose GeymatTamamShodeh is NULL reads as 0.
        /// </summary>
        public async Task<decimal> GetPrimeCostByItemCodeAsync(long itemCode)
        {
            string sql = $"SELECT ISNULL(GeymatTamamShodeh,0) FROM RizFactor WHERE Code = {itemCode}";

            return await _connectionContext.ExecuteScalarAsync<decimal>(sql);
        }

        /// <summary>
        /// Uses the fiscalYear argument rather than the cached year. Inventory adds ABS(Qty) *
        /// UnitRate for each line of a stock-affecting, non-cancelled document, weighted by the
        /// type's NoeeGardesh. It groups by serial, expire date and property, then converts with
        /// the ZaribTabdil of unitCode, or 1 when the product has no such secondary unit. Example:
        /// a group sum of 12 with ZaribTabdil 0.5 gives 6. An empty productTrackingState keeps only
        /// lines that carry a serial or an expire date. A non-empty one matches State_Serialkala,
        /// which is taken as '0' when NULL.
        /// </summary>
        public async Task<ResultSet<ProductInventoryGroupedbyTrackingDto>> GetProductInventoryGroupedbyTrackingAsync(short fiscalYear, string productId, long? productPropertyCode, string productTrackingState, long unitCode,long? storeCode = null)
        {
            var sql = $@"SELECT 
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

            // Both the product id and the tracking state go in as parameters.
            return await this.GetAllAsync<ProductInventoryGroupedbyTrackingDto>(sqlCommand: sql, param: new { ProductId = productId ,ProductTrackingState = productTrackingState});
        }


        /// <summary>
        /// TrackingCode is always passed as a parameter, but the SQL only refers to it when
        /// trackingCode is not null.
        /// </summary>
        public async Task<ResultSet<WareHouseDocumentItemLongDto>> GetAllItemsAsync(bool? isSaleDocument, IEnumerable<long> serials, DateTime? fromDate, DateTime? toDate, int? documentTypeCode, bool? isCanceled, string trackingCode, short fiscalYear, string filter = null, string sort = null, int pageNo = 0)
        {
            var sql = GetItemsSql(fiscalYear, serials, fromDate, toDate, documentTypeCode, isCanceled, trackingCode, isSaleDocument);

            return await this.GetAllAsync<WareHouseDocumentItemLongDto>(sqlCommand: sql, filter: filter, pageNo: pageNo, sort: sort, param: new { TrackingCode = trackingCode });
        }

        /// <summary>
        /// Removes everything that hangs off the given document serials of the cached year. Lines
        /// come first, then settlement rows, and the Factor headers last, after the rows keyed by
        /// their serials. Settlement deletion gets no year, so it also uses the cached year.
        /// </summary>
        public async Task DeleteAsync(IEnumerable<long> serials)
        {
            //نگارش
            await DeleteItemAsync(serials);

            //تسویه
            await DeleteSettlementAsync(serials);

            //حواله
            string sql = $"DELETE Factor WHERE SalMali = {_fiscalYear} AND Code IN ({serials.Join()})";

            await _connectionContext.ExecuteAsync(sql);
        }



        /// <summary>
        /// A fiscalYear of 0 means the cached year.
        /// </summary>
        public async Task DeleteSettlementAsync(IEnumerable<long> serials,short fiscalYear = 0)
        {
            string sql = $"DELETE Factor_TasvehTrs WHERE Factor_Salmali = {(fiscalYear == 0 ? _fiscalYear : fiscalYear)} AND Factor_No IN ({serials.Join()})";

            await _connectionContext.ExecuteAsync(sql);
        }

        /// <summary>
        /// Each filter is optional. Null serials or documentTypeCodes add no clause, and fromDate
        /// is inclusive. WHERE 1=1 lets every optional clause begin with AND.
        /// IsCertainedAccDocument comes from the accounting document in TblSanad of the same year,
        /// and TrsDocumentSerial from the settlement row. Both are NULL when no such row exists.
        /// </summary>
        public async Task<IEnumerable<WareHouseDocumentHeaderLiteDto>> GetHeaderLiteAsync(IEnumerable<long> serials = null, IEnumerable<int> documentTypeCodes = null, DateTime? fromDate = null, short fiscalYear = 0)
        {
            var sql = $@"SELECT IsCertained = Fc.Gatee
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

            return await _connectionContext.QueryAsync<WareHouseDocumentHeaderLiteDto>(sql);
        }
        
        /// <summary>
        /// Starting from an incoming document, follows its lines' CodeRizMabna back to the source
        /// lines and returns their Factor_No. Only the first value of the DISTINCT result is
        /// returned.
        /// </summary>
        public async Task<long> GetWareHouseTransferOutAsync(long inSerial)
        {
            var sql = $@"SELECT DISTINCT Rzout.Factor_No 
 FROM RizFactor RzIn WITH(NOLOCK) 
INNER JOIN RizFactor Rzout WITH(NOLOCK) ON Rzin.CodeRizMabna = Rzout.Code 
WHERE RzIn.SalMali = {_fiscalYear}
  AND RzIn.Factor_No = {inSerial}";

            return await _connectionContext.ExecuteScalarAsync<long>(sql);
        }


        /// <summary>
        /// The reverse of GetWareHouseTransferOutAsync: it finds the incoming document whose lines
        /// name this outgoing document's lines as CodeRizMabna. The year filter applies to the
        /// outgoing side.
        /// </summary>
        public async Task<long> GetWareHouseTransferInAsync(long outSerial)
        {
            var sql = $@"SELECT DISTINCT RzIn.Factor_No 
 FROM RizFactor RzIn WITH(NOLOCK) 
INNER JOIN RizFactor Rzout WITH(NOLOCK) ON rzin.CodeRizMabna = Rzout.Code 
WHERE Rzout.SalMali = {_fiscalYear}
  AND Rzout.Factor_No = {outSerial}";

            return await _connectionContext.ExecuteScalarAsync<long>(sql);
        }


        /// <summary>
        /// Counts headers of the type across every year, so any use in any year makes the result
        /// true.
        /// </summary>
        public async Task<bool> HasLinkDocumentTypeAsync(int documentTypeCode)
        {
            var sql = $"SELECT COUNT(*) FROM Factor WHERE State = {documentTypeCode}";

            return await _connectionContext.QueryFirstOrDefaultAsync<long>(sql) > 0;

        }

        /// <summary>
        /// Any RizFactor line in any year that uses the store counts as a link.
        /// </summary>
        public async Task<bool> HasLinkStoreAsync(long storeCode)
        {
            var sql = $"SELECT COUNT(*) FROM RizFactor WHERE Code_Anbar = {storeCode}";

            return await _connectionContext.ExecuteScalarAsync<long>(sql) > 0;

        }

        /// <summary>
        /// The correspondent counts as linked if it appears in any of the three party columns of
        /// any header.
        /// </summary>
        public async Task<bool> HasLinkCorrespondentAsync(long correspondentCode)
        {
            var sql = $@"SELECT COUNT(*) FROM Factor 
 WHERE BazarYab = {correspondentCode}
    OR Code_TarafH = {correspondentCode}
    OR Code_Tarafh2 = {correspondentCode}";

            return await _connectionContext.ExecuteScalarAsync<long>(sql) > 0;

        }

        /// <summary>
        /// Returns the distinct documents whose lines are based on lines of this document in the
        /// cached year. Source lines of models 14 and 15 are left out, so for such a document the
        /// result is empty. The referencing lines themselves are not filtered by year.
        /// </summary>
        public async Task<IEnumerable<long>> GetReferencedDocumentsAsync(long serial)
        {
            var sql = $@"SELECT DISTINCT Factor_No 
  FROM RizFactor 
 WHERE CodeRizMabna IN (
                        SELECT Rz.Code 
                          FROM RizFactor Rz
                         INNER JOIN Factor Fc ON Fc.Code = Rz.Factor_No 
                                             AND Fc.SalMali = Rz.SalMali
                         INNER JOIN FactorTypes Ty ON Ty.Code = Fc.State
                         WHERE Rz.Factor_No = {serial} 
                           AND Rz.SalMali = {_fiscalYear}
                           AND Ty.CodeMoadel <> 15
                           AND Ty.CodeMoadel <> 14
                       )";

            return await _connectionContext.QueryAsync<long>(sql);
        }

        /// <summary>
        /// Only the header's CodeHsSanad is cleared. The lines' Code_Hs_SanadAn is left as it is.
        /// </summary>
        public async Task UnLinkAccDocumentAsync(IEnumerable<long> serials)
        {
            var sql = $"UPDATE Factor SET CodeHsSanad = NULL WHERE salmali = {_fiscalYear} AND Code IN ({serials.Join()})";

            await _connectionContext.ExecuteAsync(sql);
        }

        /// <summary>
        /// Returns the names of secondary units that the product's lines already use and that are
        /// missing from newSecondaryUnits. An empty list returns every used secondary unit. Without
        /// DISTINCT, a name repeats once per line.
        /// </summary>
        public async Task<IEnumerable<string>> GetLinkedDeletedProductSecondaryUnits(long productCode, IEnumerable<long> newSecondaryUnits)
        {
            var sql = $@"SELECT Un.Name 
  FROM RizFactor Rz 
 INNER JOIN AN_SecondaryKalaUnits Se ON Se.CodeKala = Rz.Code_kala 
                                    AND Rz.Code_Unit = Se.CodeUnit 
 INNER JOIN Kala_Unit Un ON Un.Code = Se.CodeUnit 
 WHERE Code_kala = {productCode}
{(newSecondaryUnits.Any() ? "AND Se.CodeUnit NOT IN (" + newSecondaryUnits.Join() + ") " : "")}";

            return await _connectionContext.QueryAsync<string>(sql);

        }

        /// <summary>
        /// Same check for properties, with DISTINCT, so each name appears once. An empty list
        /// reports every property in use.
        /// </summary>
        public async Task<IEnumerable<string>> GetLinkedDeletedProductProperties(long productCode, IEnumerable<long> newPropertiesCode)
        {
            var sql = $@"SELECT DISTINCT Pr.Name
  FROM RizFactor Rz
 INNER JOIN An_PartProperty Pr ON Rz.CodePartProperty = Pr.Code 
 WHERE Rz.Code_Kala = {productCode}
 {(newPropertiesCode.Any() ? " AND Pr.Code NOT IN (" + newPropertiesCode.Join() + ")" : "")}";

            return await _connectionContext.QueryAsync<string>(sql);

        }

        /// <summary>
        /// Returns the product's tracking state, or '0' when it is NULL, but only if some line uses
        /// the product. With no lines there is no row, and QueryFirstOrDefault gives null.
        /// </summary>
        public async Task<string> GetLinkedProductTrackingState(long productCode)
        {
            var sql = $@"SELECT TOP 1 ISNULL(Ka.State_SerialKala,'0')
  FROM RizFactor Rz
 INNER JOIN Kala Ka ON Ka.Code = Rz.Code_kala 
 WHERE Rz.Code_kala = {productCode}";

            return await _connectionContext.QueryFirstOrDefaultAsync<string>(sql);

        }

        /// <summary>
        /// Renumbers the selected documents from startNumber in DateM, then InsertTime order, so
        /// the first gets startNumber, the next startNumber + 1, and so on. Only documents that
        /// pass every condition are renumbered: not final (Gatee=0), no TaxReferenceNumber, TaxId
        /// shorter than 10 characters, and not IsSanadUpdated. CodeAtf receives the previous
        /// CodeUser, because SQL Server evaluates every right-hand side of an UPDATE against the
        /// row as it was before the statement.
        /// </summary>
        public async Task SortNumbers(long startNumber, DateTime fromDate, IEnumerable<int> documentTypeCodes)
        {
            var sql = $@"UPDATE F 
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
       AND State IN ({documentTypeCodes.Join()})
       AND DateM >= {fromDate.GetSystemDateToSql()}
       AND Gatee = 0
       AND TaxReferenceNumber IS NULL
       AND LEN(ISNULL(TaxId,Space(0)))<10  
       AND IsSanadUpdated = 0
   )T ON T.Serial = F.Code AND T.FiscalYear = F.SalMali";

            await _connectionContext.ExecuteAsync(sql);
        }


        /// <summary>
        /// A read-only preview of SortNumbers, showing each document's current Number next to the
        /// NewNumber it would get. Its derived table must stay identical to the one in SortNumbers,
        /// or the preview stops matching the update.
        /// </summary>
        public async Task<ResultSet<SortedWareHouseDocument>> GetSortedDocuments(long startNumber, DateTime fromDate, IEnumerable<int> documentTypeCodes,
            string filter = null, string sort = null, int pageNo = 0)
        {
            var sql = $@"SELECT Serial = F.Code,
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
       AND State IN ({documentTypeCodes.Join()})
       AND DateM >= {fromDate.GetSystemDateToSql()}
       AND Gatee = 0
       AND TaxReferenceNumber IS NULL
       AND LEN(ISNULL(TaxId,Space(0)))<10  
       AND IsSanadUpdated = 0
   )T ON T.Serial = F.Code AND T.FiscalYear = F.SalMali";

            return await this.GetAllAsync<SortedWareHouseDocument>(sqlCommand: sql, filter: filter, pageNo: pageNo, sort: sort);
        }

        /// <summary>
        /// Returns the latest final (Gatee=1) document of the given types in the cached year,
        /// strictly before toDate when one is given. Ties on DateM are broken by InsertTime. With
        /// no match, QueryFirstOrDefault returns null.
        /// </summary>
        public async Task<LastCertainedWareHouseDocumentDto> GetLastCertainedDocumentAsync(DateTime? toDate, IEnumerable<int> documentTypeCodes)
        {
            var sql = $@"SELECT TOP 1
   Number = Fc.Id,
   Date = Fc.DateM
FROM Factor Fc
INNER JOIN FactorTypes Ty ON Ty.Code = Fc.State 
WHERE State IN ({documentTypeCodes.Join()})
   AND Gatee = 1
   AND SalMali = {_fiscalYear}
   {(toDate.HasValue ? "AND DateM < " + toDate.GetSystemDateToSql() : "")}
ORDER BY DateM DESC,InsertTime DESC";
            return await _connectionContext.QueryFirstOrDefaultAsync<LastCertainedWareHouseDocumentDto>(sql);
        }


        /// <summary>
        /// Builds the detailed line query over V_an_rizsanadmandeh, which also supplies QtyRemain
        /// from mandeh. A true isSaleDocument keeps Fm.IsAnbar = 0, a false one keeps 1, and null
        /// keeps both. isCanceled works the same way on IsEbtal. Example: SumPrice 1000, Discount
        /// 100, Tax 90 and Toll 10 give NetPrice 1000. Qty -3 with Rz_ZaribTabdil 12 gives
        /// QtyInMainUnit 36.
        /// </summary>
        private string GetItemsSql(short fiscalYear, IEnumerable<long> serials = null, DateTime? fromDate = null, DateTime? toDate = null, int? documentTypeCode = null,
                                        bool? isCanceled = null, string trackingCode = null, bool? isSaleDocument = null)
        {

            // The two IsCertainedTitle labels are translated when the SQL is built and embedded as
            // N'' literals, so their language follows _translate at call time. Price and MainPrice
            // both start from rz_fi. The OUTER APPLY takes one tax row per line. That row must
            // match the document type or be untyped, be dated on or before the document or be
            // undated, and have the product's tax type. Newest FromDate wins, and because DESC
            // places NULL last, dated rows beat undated ones. When nothing matches, Tax and Toll
            // fall back to 0.
            return $@"SELECT 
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
{(serials != null && serials.Any() ? "AND rz_factor_no IN (" + serials.Join() + ")" : "")}
{(fromDate.HasValue ? "AND Fc.DateM >= " + fromDate.GetSystemDateToSql() : "")}
{(toDate.HasValue ? "AND Fc.DateM <= " + toDate.GetSystemDateToSql() : "")}
{(documentTypeCode.HasValue ? $"AND Fc_State = {documentTypeCode}" : "")}
{(isCanceled.HasValue && isCanceled.Value ? "AND Fc.IsEbtal = 1" : "")}
{(isCanceled.HasValue && !isCanceled.Value ? "AND Fc.IsEbtal = 0" : "")}
{(trackingCode != null ? "AND rz_active_no = @TrackingCode" : "")}";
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
                                                                   {(documentTypeCode.ToLong(-1) > 0 ? " AND Li.CodeFactorType = @DocumentTypeCode " : "")}
                            )El ON El.codekala = Ka.Code 
                  LEFT JOIN (
                             SELECT codetaxType = 2
                                   ,Avarez = ISNULL((
                                                     SELECT TOP 1 CAST(REPLACE(Qty, '%', SPACE(0)) as float) 
                                                       FROM Sl_DefaultElements 
                                                      WHERE 1=1
                                                            {(documentTypeCode.ToLong(-1) > 0 ? " AND (CodeSanadType = @DocumentTypeCode or CodeSanadType IS NULL) " : "")} 
                                                        AND (SalMali = {fiscalYear} OR salmali IS NULL) 
                                                        AND CodeAmel = 1 
                                                      ORDER BY CodeSanadType DESC, SalMali DESC 
                                                   ),0)
                                   ,Maleyat = ISNULL((
                                                      SELECT TOP 1 CAST(REPLACE(Qty, '%', Space(0)) as float) 
                                                        FROM Sl_DefaultElements 
                                                       WHERE 1=1
                                                             {(documentTypeCode.ToLong(-1) > 0 ? " AND (CodeSanadType = @DocumentTypeCode OR CodeSanadType IS NULL) " : "")} 
                                                         AND (SalMali = {fiscalYear} OR salmali IS NULL) 
                                                         AND CodeAmel = 2 
                                                       ORDER BY CodeSanadType DESC, SalMali DESC 
                                                    ),0) 
                            ) Am ON Am.codetaxType = Ka.TaxType 
            ";
        }
    }
}
