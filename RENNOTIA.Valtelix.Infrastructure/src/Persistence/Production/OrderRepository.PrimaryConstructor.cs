/*
 * Stores and reads production orders. Order rows live in Tl_SefareshTolid, cost lines in
 * Tl_SefareshHazineKhadamat, and links from orders to warehouse documents in Tl_RizSanadTolid.
 * Every statement runs through the inherited _connectionContext. Entity writes bind properties by
 * name through Dapper DynamicParameters, while the other methods put their scalar arguments
 * straight into the SQL text. A link's CodeType of 0, 1 or 2 is what the production, supply and
 * waste queries filter on. The accounting item queries only return rows while the order's
 * Code_Hs_Sanad is NULL, so they must run before UpdateAccDocumentNumberAsync stores a number.
 */
using System.Runtime.CompilerServices;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Production;
using RENNOTIA.Valtelix.Application.DTOs.Production.Order;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.Production;

/// <summary>
/// The primary constructor hands connectionContext to GenericRepository and keeps the token helper
/// and translator in fields for logging and for localized SQL labels.
/// </summary>
internal sealed class OrderRepository(
    IConnectionContext connectionContext,
    ITokenHelper tokenHelper,
    ITranslate translate) : GenericRepository(connectionContext), IOrderRepository
{
    /// <summary>
    /// Used only by InsertLogAsync to read the current user's code.
    /// </summary>
    private readonly ITokenHelper _tokenHelper = tokenHelper;
    /// <summary>
    /// Supplies localized text that is embedded as SQL string literals in the listing queries and
    /// used as the log title.
    /// </summary>
    private readonly ITranslate _translate = translate;

    public async Task InsertAsync(Domain.Entities.Production.OrderAggregate.Order entity)
    {
        // A Serial or Number that is zero or negative is replaced inside the transaction by MAX+1
        // of its column. UPDLOCK and HOLDLOCK keep the range locked until COMMIT, so concurrent
        // inserts cannot read the same maximum. For example, if the largest Code is 41 and
        // entity.Serial is 0, the new row gets Code 42. A positive value is inserted as given.
        // Entity property names must match the placeholders; note that IsCertained is stored in
        // IsUpdated and RegDateFa in RegDate.
        var sql =
           $@"BEGIN TRAN{(entity.Serial > 0 ? string.Empty : " SET @Serial=(SELECT ISNULL(MAX(Code),0)+1 FROM Tl_SefareshTolid WITH(UPDLOCK, HOLDLOCK))")}
{(entity.Number > 0 ? string.Empty : " SET @Number=(SELECT ISNULL(MAX(CodeCard),0)+1 FROM Tl_SefareshTolid WITH(UPDLOCK, HOLDLOCK))")}
INSERT INTO Tl_SefareshTolid(
   Code,
   CodeCard,
   SalMali,
   CodeDarkhast,
   CodeCardStd,
   Name,
   CodeAnbar,
   CodeKala,
   CodePartProp,
   CodeUnit,
   Qty,
   RegDate,
   CodePeigiri,
   DatePeigiri,
   RegDateM,
   DatePeigiriM,
   Tozihat,
   IsUpdated)
VALUES(
   @Serial,
   @Number,
   @FiscalYear,
   @RequestCode,
   @ForecastCode,
   @Name,
   @StoreCode,
   @ProductCode,
   @ProductPropertyCode,
   @UnitCode,
   @Qty,
   @RegDateFa,
   @TrackingCode,
   @TrackingDateFa,
   @RegDate,
   @TrackingDate,
   @Summary,
   @IsCertained)
COMMIT";

        // Output copies the final @Serial back into entity.Serial, so the caller sees a generated
        // serial. Only Serial is mapped back, so a Number computed by the SQL does not reach the
        // entity through this call.
        await _connectionContext.ExecuteAsync(sql, new Dapper.DynamicParameters(entity).Output(entity, x => x.Serial));
    }

    public async Task InsertCostAsync(Domain.Entities.Production.OrderAggregate.OrderCost entity)
    {
        // The cost Code is MAX(Code)+1 over the whole cost table, not per order. For example, if
        // the highest cost code is 7, the new line gets 8. Amount is stored in the Qty column.
        var sql =
           $@"SET @Code = (SELECT ISNULL(MAX(Code),0)+1 FROM Tl_SefareshHazineKhadamat )
INSERT INTO Tl_SefareshHazineKhadamat(
   Code,
   CodeSefaresh,
   CodeHazineKhadamat,
   Qty,
   Tozihat)
VALUES (
   @Code,
   @OrderSerial,
   @CostTypeCode,
   @Amount,
   @Summary)";

        // Writes the generated @Code back into entity.Code so later updates and deletes can
        // address the line.
        await _connectionContext.ExecuteAsync(sql, new Dapper.DynamicParameters(entity).Output(entity, x => x.Code));
    }

    public async Task InsertDocumentLinkAsync(long orderSerial, long documentSerial, short fiscalYear, byte type)
    {
        // All four values are numeric and are written into the statement as literals. The type
        // byte becomes CodeType, which the Has* and item queries use to tell production, supply
        // and waste links apart.
        var sql = $@"INSERT INTO Tl_RizSanadTolid (
   CodeTolid,
   CodeAn_Sanad,
   SalMaliSanad,
   CodeType) 
VALUES (
   {orderSerial},
   {documentSerial},
   {fiscalYear},
   {type})";

        await _connectionContext.ExecuteAsync(sql);
    }

    public async Task UpdateAsync(Domain.Entities.Production.OrderAggregate.Order entity)
    {
        // Only these columns change. Store, product, property, unit, fiscal year, request,
        // forecast and IsUpdated keep their stored values; certainty is changed only through
        // UpdateCertainedStateAsync. If no row has Code = @Serial, nothing is updated and no error
        // is raised, because the affected-row count is discarded.
        var sql = @"UPDATE Tl_SefareshTolid
SET
   CodeCard = @Number,
   Name = @Name,
   Qty = @Qty,
   CodePeigiri = @TrackingCode,
   DatePeigiri = @TrackingDateFa,
   DatePeigiriM = @TrackingDate,
   Tozihat = @Summary,
   RegDateM = @RegDate,
   RegDate = @RegDateFa
WHERE Code = @Serial   ";

        await _connectionContext.ExecuteAsync(sql, new Dapper.DynamicParameters(entity));
    }

    public async Task UpdateCompletedStateAsync(long serial, bool isCompleted)
    {
        // The boolean is written as the literal 1 or 0 into IsEtmam, which GetAllAsync later reads
        // with ISNULL(...,0).
        var sql = $@"UPDATE Tl_SefareshTolid SET IsEtmam = {(isCompleted ? "1" : "0")} WHERE Code = {serial} ";
        await _connectionContext.ExecuteAsync(sql);
    }

    public async Task UpdateCertainedStateAsync(long serial, bool isCertained)
    {
        // IsUpdated is the column that every query here reads back as IsCertained.
        var sql = $@"UPDATE Tl_SefareshTolid SET IsUpdated={(isCertained ? "1" : "0")} WHERE Code = {serial} ";
        await _connectionContext.ExecuteAsync(sql);
    }

    public async Task UpdateAccDocumentNumberAsync(long serial, long? accDocumentNumber)
    {
        // A null number writes SQL NULL. A non-null number makes the order disappear from the
        // three document item queries and from GetLitesAsync when hasAccDocument is false.
        var sql =
           $@"UPDATE Tl_SefareshTolid SET Code_Hs_Sanad = {(accDocumentNumber == null ? "NULL" : $"{accDocumentNumber}")} WHERE Code = {serial}";

        await _connectionContext.ExecuteAsync(sql);
    }

    public async Task UpdateCostAsync(Domain.Entities.Production.OrderAggregate.OrderCost entity)
    {
        // Matching on both Code and CodeSefaresh means a cost code that belongs to a different
        // order is left untouched.
        var sql = @"UPDATE Tl_SefareshHazineKhadamat
SET
   CodeHazineKhadamat = @CostTypeCode,
   Qty = @Amount,
   Tozihat = @Summary
WHERE Code = @Code
   AND CodeSefaresh = @OrderSerial";

        await _connectionContext.ExecuteAsync(sql, new Dapper.DynamicParameters(entity));
    }

    public async Task DeleteAsync(long serial)
    {
        // Only the order row is deleted. Cost lines and document links are removed only by
        // DeleteCostAsync and DeleteDocumentLinkAsync.
        var sql = $@"DELETE Tl_SefareshTolid WHERE Code = {serial}";
        await _connectionContext.ExecuteAsync(sql);
    }

    public async Task DeleteCostAsync(long orderSerial, long code)
    {
        // Both keys are required, so only the named line of that order is removed.
        var sql = $@"DELETE Tl_SefareshHazineKhadamat WHERE Code = {code} AND CodeSefaresh = {orderSerial}";
        await _connectionContext.ExecuteAsync(sql);
    }

    public async Task DeleteDocumentLinkAsync(long orderSerial, long documentSerial, short fiscalYear)
    {
        // A link is identified by order, document and the document's fiscal year. Together these
        // three values match what InsertDocumentLinkAsync wrote.
        var sql = $@"DELETE Tl_RizSanadTolid 
WHERE CodeTolid = {orderSerial}
   AND CodeAn_sanad = {documentSerial}
   AND SalMaliSanad = {fiscalYear}";

        await _connectionContext.ExecuteAsync(sql);
    }

    public async Task<OrderHeaderDto?> GetAsync(long serial)
    {
        // The Rz subquery sums RizFactor quantities of documents linked with CodeType 0, per order
        // and fiscal year. For example, Qty 100 with linked lines of 30 and 45 gives ProductionQty
        // 75 and QtyRemained 25. ProductId appends "-" and the property code only when
        // CodePartProp is set, because '-' + NULL is NULL and ISNULL turns it into an empty
        // string. The inner joins on Kala and Kala_Unit mean an order whose product or unit row is
        // missing comes back as null.
        var sql =
           $@"SELECT 
   Serial = Tf.Code,
   Number = Tf.CodeCard,
   Name = Tf.Name,
   StoreCode = Tf.CodeAnbar,
   ProductCode = Tf.CodeKala,
   ProductPropertyCode = Tf.CodePartProp,
   ProductName = ISNULL(Pr.Name,Ka.Name), 
   ProductId = Shenaseh + ISNULL('-' + CAST(Tf.CodePartProp as varchar),''),  
   UnitCode = Tf.CodeUnit,
   UnitName = Un.Name,    
   Tf.Qty,
   QtyRemained = Tf.Qty - ISNULL(Rz.SumTlQty,0),
   Summary = Tf.Tozihat,
   TrackingCode = Tf.CodePeigiri,
   TrackingDate = Tf.DatePeigiriM,
   FiscalYear = Tf.SalMali,
   RequestCode = Tf.CodeDarkhast,
   IsCompleted = Tf.IsEtmam,
   RegDate = Tf.RegDateM,
   ForecastCode = Tf.CodeCardStd,
   IsCertained = Tf.IsUpdated,
   CorrespondentName = ISNULL(Th.name,Space(0))+Space(1)+ ISNULL(Th.Famil , Space(0)),
   CorrespondentCode = Dr.CodeTarafH, 
   FormulaSerial = St.CodeFormula,
   ProductionQty = ISNULL(Rz.SumTlQty,0)
FROM Tl_SefareshTolid Tf
INNER JOIN Kala Ka ON Ka.Code = Tf.CodeKala   
INNER JOIN Kala_Unit Un ON Un.Code = Tf.CodeUnit          
LEFT JOIN An_PartProperty Pr ON Pr.Code = Tf.CodePartProp 
LEFT JOIN Tl_DarkhastTolid Dr ON Dr.Code = Tf.CodeDarkhast      
LEFT JOIN TL_KartStd St ON St.Code = Tf.CodeCardStd
LEFT JOIN TarafH Th ON Th.Code = Dr.CodeTarafH   
LEFT JOIN (
   SELECT
       CodeTolid, 
       SalMali, 
       SumTlQty=Sum(Qty) 
   FROM RizFactor Rz
   LEFT JOIN Tl_RizSanadTolid Tls ON Tls.CodeAn_sanad = Rz.Factor_No AND Tls.SalmaliSanad = Rz.SalMali
   WHERE Factor_No IN (SELECT CodeAn_sanad FROM Tl_RizSanadTolid WHERE CodeType=0 AND SalmaliSanad = rz.salmali)
   GROUP BY CodeTolid, SalMali
) Rz ON Rz.CodeTolid=Tf.Code and Rz.SalMali=Tf.Salmali  
WHERE Tf.Code = {serial}";

        var item = await _connectionContext.QueryFirstOrDefaultAsync<OrderHeaderDto>(sql);
        // The document links are loaded with a second query, and only when the header exists.
        if (item != null)
        {
            item.Documents = await GetDocumentLinksAsync(serial);
        }

        return item;
    }

    public async Task<IEnumerable<OrderLiteDto>> GetLitesAsync(IEnumerable<long> serials, bool hasAccDocument, short? fiscalYear = null)
    {
        // The serials are joined with commas into the IN list. hasAccDocument selects either
        // orders with an accounting number or orders without one; this query never returns both
        // sets together.
        var sql =
           $@"SELECT 
   Serial = Tf.Code,
   AccDocumentNumber = Tf.Code_Hs_Sanad,
   IsCertained = Tf.IsUpdated,
   IsCompleted = Tf.IsEtmam,
   RegDate = Tf.RegDateM,
   FiscalYear = Tf.SalMali
FROM Tl_SefareshTolid Tf
WHERE Tf.Code IN ({serials.Join(",")})
   {(hasAccDocument ? "AND Tf.Code_Hs_Sanad IS NOT NULL" : "AND Tf.Code_Hs_Sanad IS NULL")}";

        return await _connectionContext.QueryAsync<OrderLiteDto>(sql);
    }

    public async Task<IEnumerable<OrderDocumentDto>> GetDocumentLinksAsync(long orderSerial)
    {
        // Returns every link of the order, across all document fiscal years and all CodeType
        // values.
        var sql = $@"SELECT
   DocumentSerial = CodeAn_sanad,
   Type = CodeType,
   DocumentFiscalYear = SalMaliSanad
FROM Tl_RizSanadTolid
WHERE CodeTolid = {orderSerial}";

        return await _connectionContext.QueryAsync<OrderDocumentDto>(sql);
    }

    public async Task<IEnumerable<OrderWareHouseDocumentItemDto>> GetProductionDocumentItemsAsync(long serial)
    {
        // Takes production links (CodeType 0) of an order that has no accounting number yet.
        // Document lines are aggregated per factor, fiscal year and store, so one document yields
        // one row per store. SumPrice applies the rate Zarib_Arz, which defaults to 1. For
        // example, a line of 200 with no rate and a line of 50 with rate 3 give 350. Rows whose
        // total is not positive, or whose main counterpart is missing, are dropped; the second
        // counterpart is optional.
        var sql = $@"SELECT
   OrderNumber = Sn.CodeCard,
   DocumentTypeName = Ty.Name,
   Dt.SumPrice,
   InventorySubsidiaryAccountCode = Ty.Moain_no_In,
   StoreDetailAccountCode = An.CodeTafsil,
   CorrespondentDetailAccount = Th.Hesab_No ,
   Correspondent2DetailAccount = Th2.Hesab_No
FROM Tl_RizSanadTolid Tl 
INNER JOIN Tl_SefareshTolid Sn ON Sn.Code = Tl.CodeTolid 
INNER JOIN Factor Fc ON Fc.Code = Tl.CodeAn_sanad AND Fc.SalMali = Tl.SalmaliSanad 
INNER JOIN FactorTypes Ty ON Ty.Code = Fc.State 
INNER JOIN ( 
   SELECT 
		SumPrice = SUM(SumMablagh*ISNULL(Zarib_Arz,1)),
		Factor_No,
		SalMali ,
		Code_Anbar 
   FROM RizFactor 
	GROUP BY Factor_No,SalMali,Code_Anbar 
 )Dt ON Dt.Factor_No = Fc.Code AND Dt.SalMali = Fc.SalMali 
INNER JOIN Anbar An ON An.Code = Dt.Code_Anbar  
INNER JOIN TarafH Th ON Th.Code = Fc.Code_Tarafh 
LEFT JOIN TarafH Th2 ON Th2.Code = Fc.Code_Tarafh2    
WHERE CodeType=0 
   AND Sn.Code_Hs_Sanad IS NULL 
   AND Dt.SumPrice > 0
   AND CodeTolid = {serial}";

        return await _connectionContext.QueryAsync<OrderWareHouseDocumentItemDto>(sql);
    }

    public async Task<IEnumerable<OrderWareHouseDocumentItemDto>> GetWasteDocumentItemsAsync(long serial)
    {
        // Same shape and filters as the production query, limited to waste links (CodeType 2). It
        // also returns the inventory account Moain_no_In.
        var sql = $@"SELECT
   OrderNumber = Sn.CodeCard,
   DocumentTypeName = Ty.Name,
   Dt.SumPrice,
   InventorySubsidiaryAccountCode = Ty.Moain_no_In,
   StoreDetailAccountCode = An.CodeTafsil,
   CorrespondentDetailAccount = Th.Hesab_No ,
   Correspondent2DetailAccount = Th2.Hesab_No
FROM Tl_RizSanadTolid Tl 
INNER JOIN Tl_SefareshTolid Sn ON Sn.Code = Tl.CodeTolid 
INNER JOIN Factor Fc ON Fc.Code = Tl.CodeAn_sanad AND Fc.SalMali = Tl.SalmaliSanad 
INNER JOIN FactorTypes Ty ON Ty.Code = Fc.State 
INNER JOIN ( 
   SELECT 
		SumPrice = SUM(SumMablagh*ISNULL(Zarib_Arz,1)),
		Factor_No,
		SalMali ,
		Code_Anbar 
   FROM RizFactor 
	GROUP BY Factor_No,SalMali,Code_Anbar 
 )Dt ON Dt.Factor_No = Fc.Code AND Dt.SalMali = Fc.SalMali 
INNER JOIN Anbar An ON An.Code = Dt.Code_Anbar  
INNER JOIN TarafH Th ON Th.Code = Fc.Code_Tarafh 
LEFT JOIN TarafH Th2 ON Th2.Code = Fc.Code_Tarafh2    
WHERE CodeType=2
   AND Sn.Code_Hs_Sanad IS NULL 
   AND Dt.SumPrice > 0
   AND CodeTolid = {serial}";

        return await _connectionContext.QueryAsync<OrderWareHouseDocumentItemDto>(sql);
    }

    public async Task<IEnumerable<OrderWareHouseDocumentItemDto>> GetSupplyDocumentItemsAsync(long serial)
    {
        // Supply links (CodeType 1) are priced with GeymatTamamShodeh instead of SumMablagh. This
        // query returns the prime-cost accounts of the document type instead of the inventory
        // account.
        var sql = $@"SELECT
   OrderNumber = Sn.CodeCard,
   DocumentTypeName = Ty.Name,
   Dt.SumPrice,
   PrimeCostSubsidiaryAccountCode = Ty.Moain_No_Tamam,
   PrimeCostDetailAccountCode = Ty.Hesab_No_Tamam,
   StoreDetailAccountCode = An.CodeTafsil,
   CorrespondentDetailAccount = Th.Hesab_No ,
   Correspondent2DetailAccount = Th2.Hesab_No
FROM Tl_RizSanadTolid Tl 
INNER JOIN Tl_SefareshTolid Sn ON Sn.Code = Tl.CodeTolid 
INNER JOIN Factor Fc ON Fc.Code = Tl.CodeAn_sanad AND Fc.SalMali = Tl.SalmaliSanad 
INNER JOIN FactorTypes Ty ON Ty.Code = Fc.State 
INNER JOIN ( 
   SELECT 
		SumPrice = SUM(GeymatTamamShodeh*ISNULL(Zarib_Arz,1)),
		Factor_No,
		SalMali ,
		Code_Anbar 
   FROM RizFactor 
	GROUP BY Factor_No,SalMali,Code_Anbar 
 )Dt ON Dt.Factor_No = Fc.Code AND Dt.SalMali = Fc.SalMali 
INNER JOIN Anbar An ON An.Code = Dt.Code_Anbar  
INNER JOIN TarafH Th ON Th.Code = Fc.Code_Tarafh 
LEFT JOIN TarafH Th2 ON Th2.Code = Fc.Code_Tarafh2    
WHERE CodeType=1
   AND Sn.Code_Hs_Sanad IS NULL 
   AND Dt.SumPrice > 0
   AND CodeTolid = {serial}";

        return await _connectionContext.QueryAsync<OrderWareHouseDocumentItemDto>(sql);
    }

    public async Task<Application.Responses.ResultSet<OrderDto>> GetAllAsync(
       short fiscalYear,
       bool? hasAccDocument = null,
       bool? isCertained = null,
       bool? isCompleted = null,
       string? filter = null,
       string? sort = null,
       int pageNo = -1)
    {
        // Per-unit columns divide each total by the order's Qty. The translated labels have their
        // apostrophes doubled so they stay inside the N'...' literal; a null translation gives
        // N''. The Mb subquery splits the view's values by STATE: -1 is supply, 1 is waste and 0
        // is production cost. Hk totals the charges of the forecast card's CodeSanadTolid, and
        // SumCost adds cost lines whose type has IncDec > 0. Each nullable filter adds a condition
        // only when it is true or false. ISNULL treats a missing flag as 0, so isCompleted false
        // also matches rows where IsEtmam is NULL.
        var sql = $@"SELECT
   Tl_Badahkar=Badahkar, 
   Tl_Bastankar=Bastankar,                  
   Tl_Fi_Badahkar =IsNull(Badahkar,0)/Tf.Qty,                     
   Tl_Fi_Bastankar = ISNULL(Bastankar,0)/Tf.Qty,                    
   PrimeCost = Mb.QtyFITolid,
   PrimeCostQty = ISNULL(QtyFITolid ,0) / Tf.Qty,
   SupplyPrimeCost = Mb.QtyFIMasraf,
   SupplyPrimeCostQty = ISNULL(QtyFIMasraf,0) / Tf.Qty,
   WastePrimeCost = Mb.QtyFIZaieat,
   WastePrimeCostQty = ISNULL(QtyFIZaieat,0) / Tf.Qty,
   SumCost=IsNull(SumHazineh,0), 
   IsCertainedTitle = CASE WHEN Tf.IsUpdated=1 THEN N'{_translate.GetValue("قطعی")?.Replace("'", "''")}' ELSE N'{_translate.GetValue("غیرقطعی")?.Replace("'", "''")}' END,    
   IsCertained = Tf.IsUpdated,
   UnitName = Un.Name,    
   UnitCode = Tf.CodeUnit,
   ProductCode = Tf.CodeKala,
   ProductPropertyCode = Tf.CodePartProp,
   ProductId = Shenaseh + ISNULL('-' + CAST(Tf.CodePartProp as varchar),''),                    
   ProductName = ISNULL(Pr.Name,Ka.Name), 
   ProductGroupName = Gr.NAme,                  
   ProductGroupCode = Gr.Code, 
   ProductionQty = ISNULL(SumTlQty,0),
   CorrespondentName = ISNULL(Th.name,Space(0))+Space(1)+ ISNULL(Th.Famil , Space(0)),            
   CorrespondentCode = Dr.CodeTarafH,   
   Tf.Qty,
   QtyForecast = St.Qty,
   Serial = Tf.Code,
   Number = Tf.CodeCard,
   Name = Tf.Name,
   TrackingDate = Tf.DatePeigiriM,
   TrackingCode = Tf.CodePeigiri,
   RegDate = Tf.RegDateM,
   IsCompleted = Tf.IsEtmam,
   RequestCode = Tf.CodeDarkhast,
   ForecastCode = Tf.CodeCardStd,
   FiscalYear = Tf.SalMali,
   Summary = Tf.Tozihat,
   StoreCode = Tf.CodeAnbar,
   AccDocumentNumber = Tf.Code_Hs_Sanad
FROM Tl_SefareshTolid Tf
INNER JOIN Kala Ka ON Ka.Code = Tf.CodeKala          
INNER JOIN Kala_Unit Un ON Un.Code = Tf.CodeUnit          
LEFT JOIN TL_KartStd St ON St.Code = Tf.CodeCardStd       
LEFT JOIN Tl_DarkhastTolid Dr ON Dr.Code = Tf.CodeDarkhast      
LEFT JOIN TarafH Th ON Th.Code = Dr.CodeTarafH        
LEFT JOIN Kala_Grp Gr ON Gr.Code = Ka.ParentCode        
LEFT JOIN An_PartProperty Pr ON Pr.Code = Tf.CodePartProp 
LEFT JOIN (
   SELECT
       CodeTolid, 
       SalMali, 
       SumTlQty=Sum(Qty) 
   FROM RizFactor Rz
   LEFT JOIN Tl_RizSanadTolid Tls ON Tls.CodeAn_sanad = Rz.Factor_No AND Tls.SalmaliSanad = Rz.SalMali
   WHERE Factor_No IN (SELECT CodeAn_sanad FROM Tl_RizSanadTolid WHERE CodeType=0 AND SalmaliSanad = rz.salmali)
   GROUP BY CodeTolid, SalMali
) Rz ON Rz.CodeTolid=Tf.Code and Rz.SalMali=Tf.Salmali  
LEFT JOIN (
   SELECT
       CodeSefaresh,
       Rz_SalMali,
       QtyFIMasraf = SUM(CASE WHEN STATE = - 1 THEN ISNULL(Rz_GeymatTamamShodeh, 0) ELSE 0 END),
       QtyFIZaieat = SUM(CASE WHEN STATE = 1 THEN Rz_Qty_Fi_In ELSE 0 END),
       QtyFITolid = SUM(CASE WHEN STATE = 0 THEN Rz_Qty_Fi_In ELSE 0 END)
   FROM V_Tl_SefareshFull
   GROUP BY CodeSefaresh,Rz_SalMali
) Mb ON Mb.CodeSefaresh = Tf.Code AND Mb.Rz_SalMali = Tf.salmali
LEFT JOIN (
   SELECT
       Code_Factor, 
       Badahkar =Sum(Badahkar ),                                       
       Bastankar=Sum(Bastankar)  
   FROM Hazineh_Khadamat
   GROUP BY Code_Factor
) Hk ON Hk.Code_Factor = St.CodeSanadTolid
LEFT JOIN (
   SELECT
       CodeSefaresh, 
       SumHazineh =Sum(Case When IncDec>0 then Qty Else 0 End),                                  
       SumKhadamat=Sum(Case When IncDec<0 then Qty Else 0 End)   
   FROM Tl_SefareshHazineKhadamat Hk 
   INNER JOIN Tl_HazinehKhadamatTypes Ht ON Ht.Code = Hk.CodeHazineKhadamat
   GROUP BY CodeSefaresh
) HH ON Hh.CodeSefaresh=Tf.Code
WHERE Tf.salmali = {fiscalYear} 
   {(isCompleted is true ? "AND ISNULL(Tf.IsEtmam,0) = 1" : "")}
   {(isCompleted is false ? "AND ISNULL(Tf.IsEtmam,0) = 0" : "")}
   {(isCertained is true ? "AND ISNULL(Tf.IsUpdated,0) = 1" : "")}
   {(isCertained is false ? "AND ISNULL(Tf.IsUpdated,0) = 0" : "")}
   {(hasAccDocument is true ? "AND Tf.Code_Hs_Sanad IS NOT NULL" : "")}
   {(hasAccDocument is false ? "AND Tf.Code_Hs_Sanad IS NULL" : "")}";

        // The base GetAllAsync applies the filter, sort and paging to this SQL.
        return await GetAllAsync<OrderDto>(sql, filter, pageNo, sort);
    }

    public async Task<Application.Responses.ResultSet<OrderCostDto>> GetAllCostAsync(long orderSerial, string? filter = null, string? sort = null, int pageNo = -1)
    {
        // Returns one row per cost line of the order, with account codes from the cost type. The
        // inner join on Anbar requires the order's store row to exist. The left join keeps a line
        // whose type row is missing, with null type name and accounts.
        var sql = $@"SELECT 
   Hz.Code,
   OrderSerial = Hz.CodeSefaresh,
   OrderNumber = Sn.CodeCard,
   CostTypeCode = Hz.CodeHazineKhadamat,
   CostTypeName = Tp.Name,
   Amount = Hz.Qty,
   Summary = Hz.Tozihat,
   CostTypeSubsidiaryAccountCode = Tp.CodeMoain,
   CostTypeDetailAccountCode = Tp.CodeTafsil,
   CostTypeCostCenterAccountCode = Tp.CodeMhazineh,
   CostTypeProjectAccountCode = Tp.CodeProject,
   StoreDetailAccountCode = An.CodeTafsil
FROM Tl_SefareshHazineKhadamat Hz
INNER JOIN Tl_SefareshTolid Sn ON Sn.Code = Hz.CodeSefaresh 
INNER JOIN Anbar An ON An.Code = Sn.CodeAnbar
LEFT JOIN Tl_HazinehKhadamatTypes Tp ON Tp.Code = Hz.CodeHazineKhadamat
WHERE CodeSefaresh = {orderSerial}";

        return await GetAllAsync<OrderCostDto>(sql, null, 0, null);
    }

    public async Task<Application.Responses.ResultSet<OrderDetailGroupByTypeDto>> GetAllDetailGroupByTypeAsync(short fiscalYear,
       long? serial,
       string? filter = null,
       string? sort = null,
       int pageNo = -1)
    {
        // The first branch totals linked document lines per CodeType and order, pricing CodeType 1
        // with GeymatTamamShodeh and summing the absolute value of QtyMain. The second branch adds
        // one CodeType 3 row per order that has cost lines, with SumPrice being the sum of the
        // cost amounts. Under UNION ALL the column names come from the first branch, so the
        // constant 1 appears as QtyMain. The year filter checks the document's year in the first
        // branch and the order's year in the second.
        var sql = $@"SELECT 
   Tm.* ,
   Name = Tl.Name,
   Qty = Tl.Qty,
   RequestCode = Tl.CodeDarkhast,
   RegDate = Tl.RegDateM,
   FiscalYear = Tl.SalMali
FROM(
   SELECT 
       DetailTypeCode = Tl.CodeType,
		Serial = Tl.CodeTolid,
		SumPrice = SUM(CASE WHEN tl.CodeType = 1 THEN Fc.GeymatTamamShodeh ELSE Fc.SumMablagh END),
		QtyMain = Sum(Abs(Fc.QtyMain)),
       DetailTypeName = 
           CASE 
               WHEN Tl.CodeType = 0 THEN N'{_translate.GetValue("اعلامیه تولید")?.Replace("'", "''")}'
               WHEN Tl.CodeType = 1 THEN N'{_translate.GetValue("سند مصرف تولید")?.Replace("'", "''")}'
               WHEN Tl.CodeType = 2 THEN N'{_translate.GetValue("سند ضایعات")?.Replace("'", "''")}'
               ELSE N'{_translate.GetValue("سایر")?.Replace("'", "''")}'
           END
	FROM Tl_RizSanadTolid Tl
	INNER JOIN v_RizFactorLight Fc ON Fc.SalMali = Tl.SalmaliSanad AND Fc.Factor_No = Tl.CodeAn_sanad
	WHERE SalMali = {fiscalYear}
	GROUP BY Tl.CodeType,Tl.CodeTolid
   UNION ALL
   SELECT 
       DetailTypeCode = 3,
	    Serial = rz.CodeSefaresh,
	    SumPrice = Sum(Rz.Qty),
	    QtyHazineh = 1,
	    DetailTypeName = N'{_translate.GetValue("هزینه تولید")?.Replace("'", "''")}'
   FROM Tl_SefareshHazineKhadamat Rz
   INNER JOIN Tl_SefareshTolid Tl ON Tl.Code = Rz.CodeSefaresh
   WHERE Tl.SalMali = {fiscalYear}
   GROUP BY Tl.CodeCard,Tl.SalMali,Rz.CodeSefaresh,tl.IsUpdated,Tl.IsEtmam,Tl.CodeDarkhast,Tl.CodePeigiri
)Tm   
INNER JOIN Tl_SefareshTolid Tl ON Tl.Code = Tm.Serial
WHERE 1=1
   {(serial.HasValue ? $"AND Tm.Serial={serial}" : "")}";

        // The optional serial condition is added after WHERE 1=1, so the query stays valid without
        // it.
        return await GetAllAsync<OrderDetailGroupByTypeDto>(sql, filter, pageNo, sort);
    }

    public async Task<Application.Responses.ResultSet<OrderDetailDto>> GetAllDetailAsync(short fiscalYear,
       byte? detailTypeCode,
       long? serial,
       string? filter = null,
       string? sort = null,
       int pageNo = -1)
    {
        // Lists individual document lines, with the same price rule and absolute quantity as the
        // grouped query, plus one CodeType 3 row per cost line with quantity 1 and no unit. Each
        // row is then joined to its order for the header fields. detailTypeCode and serial each
        // add a condition only when they have a value.
        var sql = $@"SELECT
   T.DetailTypeCode,
   T.Serial,
   T.DetailCode,
   DetailName = ISNULL(Pr.Name,T.DetailName),
   T.UnitCode,
   T.UnitName,
   T.DetailTypeName,
   T.Price,
   T.QtyDetail,
   T.FiscalYear,
   StoreCode = Tl.CodeAnbar,
   Name = Tl.Name,
   Qty = Tl.Qty,
   IsCompleted = Tl.IsEtmam,
   TrackingCode = Tl.CodePeigiri,
   TrackingDate = Tl.DatePeigiriM
FROM (
   SELECT
       DetailTypeCode = Tl.CodeType,
		Serial = Tl.CodeTolid,
		DetailCode = Fc.Code_kala,
		DetailName = Fc.NameKala,
		UnitCode = Fc.CodeBaseUnit,
		UnitName = Un.Name, 
		DetailTypeName = Fc.NameType,
       Price = CASE WHEN Tl.CodeType = 1 THEN Fc.GeymatTamamShodeh ELSE Fc.SumMablagh END,
       QtyDetail = ABS(Fc.QtyMain), 
       FiscalYear = Fc.SalMali
   FROM Tl_RizSanadTolid Tl
   INNER JOIN v_RizFactorLight Fc ON Fc.SalMali = Tl.SalmaliSanad AND Fc.Factor_No = Tl.CodeAn_sanad
   INNER JOIN Kala_Unit Un ON Un.Code = Fc.CodeBaseUnit
   WHERE SalMali = {fiscalYear}
   UNION ALL
   SELECT
       DetailTypeCode = 3, 
	    Serial = rz.CodeSefaresh,
		DetailCode = Ty.Code,
		DetailName = Ty.Name,
       UnitCode = NULL ,
		UnitName = NULL ,
       DetailTypeName = N'{_translate.GetValue("هزینه تولید")?.Replace("'", "''")}' ,
		Price = Rz.Qty , 
		QtyDetail = 1,
		FiscalYear = Tl.SalMali
   FROM Tl_SefareshHazineKhadamat Rz
   INNER JOIN Tl_HazinehKhadamatTypes Ty on ty.Code=Rz.CodeHazineKhadamat
   INNER JOIN Tl_SefareshTolid Tl on Tl.Code=Rz.CodeSefaresh
   WHERE Tl.SalMali = {fiscalYear}
)T
INNER JOIN Tl_SefareshTolid Tl ON Tl.Code = T.Serial
LEFT JOIN An_PartProperty Pr ON Pr.Code=Tl.CodePartProp
WHERE 1=1
   {(detailTypeCode.HasValue ? $"AND DetailTypeCode={detailTypeCode}" : "")}
   {(serial.HasValue ? $"AND T.Serial={serial}" : "")}";

        return await GetAllAsync<OrderDetailDto>(sql, filter, pageNo, sort);
    }

    public async Task<long> GetMaxNumberAsync()
    {
        // Returns 1 for an empty table and is read WITH(NOLOCK). InsertAsync computes its own
        // Number under lock when the entity's Number is not positive.
        var sql = "SELECT ISNULL(MAX(CodeCard),0)+1 FROM Tl_SefareshTolid WITH(NOLOCK)";
        return await _connectionContext.ExecuteScalarAsync<long>(sql);
    }

    public async Task<bool> HasCostAsync(long serial)
    {
        // The count is read as long and compared with zero, so any number of cost lines gives
        // true.
        var sql = $"SELECT COUNT(*) FROM Tl_SefareshHazineKhadamat WHERE CodeSefaresh = {serial}";
        return await _connectionContext.ExecuteScalarAsync<long>(sql) > 0;
    }

    public async Task<bool> HasSuppliesDocumentAsync(long serial)
    {
        // CodeType 1 is the supply link type, as in GetSupplyDocumentItemsAsync.
        var sql = $"SELECT COUNT(*) FROM Tl_RizSanadTolid WHERE CodeTolid = {serial} AND CodeType = 1";
        return await _connectionContext.ExecuteScalarAsync<long>(sql) > 0;
    }

    public async Task<bool> HasWastesDocumentAsync(long serial)
    {
        // CodeType 2 is the waste link type, as in GetWasteDocumentItemsAsync.
        var sql = $"SELECT COUNT(*) FROM Tl_RizSanadTolid WHERE CodeTolid = {serial} AND CodeType = 2";
        return await _connectionContext.ExecuteScalarAsync<long>(sql) > 0;
    }

    public async Task<bool> HasProductionDocumentAsync(long serial)
    {
        // CodeType 0 is the production link type, as used by the ProductionQty subqueries.
        var sql = $"SELECT COUNT(*) FROM Tl_RizSanadTolid WHERE CodeTolid = {serial} AND CodeType = 0";
        return await _connectionContext.ExecuteScalarAsync<long>(sql) > 0;
    }

    public async Task<bool> HasLinkForecastAsync(long forecastCode)
    {
        // Counts orders of any fiscal year that point to this forecast card through CodeCardStd.
        var sql = $@"SELECT COUNT(*) FROM Tl_Sefareshtolid 
WHERE CodeCardStd = {forecastCode}";
        return await _connectionContext.ExecuteScalarAsync<long>(sql) > 0;
    }

    public async Task<bool> HasLinkWareHouseDocumentAsync(long wareHouseDocumentSerial, short fiscalYear)
    {
        // True when any order, whatever the CodeType, links to this warehouse document in the
        // given fiscal year.
        var sql = $"SELECT COUNT(*) FROM Tl_RizSanadTolid WHERE CodeAn_sanad = {wareHouseDocumentSerial} AND SalmaliSanad={fiscalYear}";
        return await _connectionContext.ExecuteScalarAsync<long>(sql) > 0;
    }

    public Task InsertLogAsync(string description, string operationName, string keyValue)
    {
        // Records the log through the base InsertGeneralLogAsync. The user code is 0 when there is
        // no login info, the key column is named "Serial", and the translated label is the entity
        // title.
        return InsertGeneralLogAsync(
        description,
           operationName,
          _tokenHelper.LoginInfo?.UserCode.ToInt() ?? 0,
        keyValue,
        "Serial",
        _translate.GetValue("کارت تولید"));
    }
}
