/*
 * Reads and writes production orders through Dapper, along with their cost rows and their links to
 * warehouse documents, against SQL Server tables. Each method builds one SQL string, often with
 * values interpolated straight into the text, and runs it on the connection context inherited from
 * GenericRepository. Paged lists are passed to the base GetAllAsync. GetAsync makes a second call
 * to GetDocumentLinksAsync to fill the header's Documents. Several queries read the link table's
 * CodeType: 0 marks production documents, 1 supply documents and 2 waste documents, as the
 * Has...DocumentAsync methods show. Translated labels from ITranslate are embedded as N'' literals
 * in the SQL.
 */
using Dapper;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Production;
using RENNOTIA.Valtelix.Application.DTOs.Production.Order;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Production.OrderAggregate;
using Utils;
namespace RENNOTIA.Valtelix.Infrastructure.Persistence.Production;
/// <summary>
/// Implements IOrderRepository on top of GenericRepository, which supplies _connectionContext, the
/// paged GetAllAsync helper and InsertGeneralLogAsync.
/// </summary>
internal sealed class OrderRepository:GenericRepository, IOrderRepository
{
    /// <summary>
    /// Used only by InsertLogAsync, to read the logged-in user's code.
    /// </summary>
    private readonly ITokenHelper _tokenHelper;
    /// <summary>
    /// Turns fixed labels into display text, which is then placed inside SQL string literals or
    /// passed as the log entity title.
    /// </summary>
    private readonly ITranslate _translate;
    public OrderRepository(
        IConnectionContext connectionContext,
        ITokenHelper tokenHelper,
        ITranslate translate):base(connectionContext)
    {
        _tokenHelper = tokenHelper;
        _translate = translate;
    }

    public async Task InsertAsync(Order entity)
    {
        // The C# conditionals decide whether each SET is emitted. UPDLOCK and HOLDLOCK keep the
        // locks on the MAX read until COMMIT. The column pairs are crossed: RegDateFa goes into
        // RegDate, RegDate into RegDateM, and IsCertained into IsUpdated.
        var sql = $"""
                   BEGIN TRAN{(entity.Serial <= 0 ? " SET @Serial=(SELECT ISNULL(MAX(Code),0)+1 FROM Tl_SefareshTolid WITH(UPDLOCK, HOLDLOCK))" : "")}
                   {(entity.Number <= 0 ? " SET @Number=(SELECT ISNULL(MAX(CodeCard),0)+1 FROM Tl_SefareshTolid WITH(UPDLOCK, HOLDLOCK))" : "")}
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
                   COMMIT
                   """;
        
        // The Output mappings copy @Serial and @Number back into the entity after the statement
        // runs, so callers get the serial and number the SQL computed.
        await _connectionContext.ExecuteAsync(sql, 
            new DynamicParameters(entity).Output(entity,x=>x.Serial).Output(entity,x=>x.Number));
    }

    /// <summary>
    /// Adds a cost row to an order. The next Code is computed in SQL as MAX(Code)+1, so an empty
    /// table gives 1. The Output mapping writes that Code back into entity.Code.
    /// </summary>
    public async Task InsertCostAsync(OrderCost entity)
    {
        var sql = $"SET @Code = (SELECT ISNULL(MAX(Code),0)+1 FROM Tl_SefareshHazineKhadamat )\r\n" +
                  "INSERT INTO Tl_SefareshHazineKhadamat(\r\n" +
                  "   Code,\r\n" +
                  "   CodeSefaresh,\r\n" +
                  "   CodeHazineKhadamat,\r\n" +
                  "   Qty,\r\n" +
                  "   Tozihat)\r\n" +
                  "VALUES (\r\n" +
                  "   @Code,\r\n" +
                  "   @OrderSerial,\r\n" +
                  "   @CostTypeCode,\r\n" +
                  "   @Amount,\r\n" +
                  "   @Summary)";
        // OrderSerial fills CodeSefaresh, and Amount fills Qty; the other cost reads rely on these
        // columns.
        await _connectionContext.ExecuteAsync(sql,
            new DynamicParameters(entity).Output(entity,x=>x.Code));
    }

    /// <summary>
    /// Records that a warehouse document belongs to an order. The type byte is stored in CodeType:
    /// 0 for production, 1 for supply, 2 for waste, the codes that the HasXxxDocumentAsync checks
    /// and the document-item queries filter on.
    /// </summary>
    public async Task InsertDocumentLinkAsync(long orderSerial, long documentSerial, short fiscalYear, byte type)
    {
        // All four values are formatted straight into the statement text, not passed as
        // parameters.
        var sql = $"INSERT INTO Tl_RizSanadTolid (\r\n" +
                  $"   CodeTolid,\r\n" +
                  $"   CodeAn_Sanad,\r\n" +
                  $"   SalMaliSanad,\r\n" +
                  $"   CodeType) \r\n" +
                  $"VALUES (\r\n" +
                  $"   {orderSerial},\r\n" +
                  $"   {documentSerial},\r\n" +
                  $"   {fiscalYear},\r\n" +
                  $"   {type})";

        await _connectionContext.ExecuteAsync(sql);
    }

    /// <summary>
    /// Changes only the editable header fields. Serial, fiscal year, request, forecast, store,
    /// product, property, unit and the IsUpdated flag stay as they are. If no row has that Serial,
    /// nothing is updated and no error is raised.
    /// </summary>
    public async Task UpdateAsync(Order entity)
    {
        var sql = """
                  UPDATE Tl_SefareshTolid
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
                  WHERE Code = @Serial   
                  """;

        await _connectionContext.ExecuteAsync(sql, new DynamicParameters(entity));
    }

    /// <summary>
    /// Sets the completed flag IsEtmam to a literal 1 or 0. GetAllAsync filters on this flag
    /// through its isCompleted argument.
    /// </summary>
    public async Task UpdateCompletedStateAsync(long serial,bool isCompleted)
    {
        var sql = $"UPDATE Tl_SefareshTolid SET IsEtmam = {(isCompleted ? "1" : "0")} WHERE Code = {serial} ";
        await _connectionContext.ExecuteAsync(sql);
    }

    /// <summary>
    /// Sets IsUpdated, the column that GetAsync and GetAllAsync read back as IsCertained.
    /// GetAllAsync also uses it to choose IsCertainedTitle.
    /// </summary>
    public async Task UpdateCertainedStateAsync(long serial, bool isCertained)
    {
        var sql = $"UPDATE Tl_SefareshTolid SET IsUpdated={(isCertained ? "1" : "0")} WHERE Code = {serial} ";
        await _connectionContext.ExecuteAsync(sql);
    }

    /// <summary>
    /// A null number writes SQL NULL. That marks the order as having no accounting document for
    /// GetLitesAsync and GetAllAsync. It also makes the order visible again to the three
    /// document-item queries, which require Code_Hs_Sanad IS NULL.
    /// </summary>
    public async Task UpdateAccDocumentNumberAsync(long serial, long? accDocumentNumber)
    {
        var sql = $"UPDATE Tl_SefareshTolid SET Code_Hs_Sanad = {(!accDocumentNumber.HasValue ? "NULL" : $"{accDocumentNumber}")} WHERE Code = {serial}";
        await _connectionContext.ExecuteAsync(sql);
    }

    /// <summary>
    /// The WHERE needs both the cost Code and the OrderSerial to match, so a cost row is changed
    /// only when it belongs to the given order.
    /// </summary>
    public async Task UpdateCostAsync(OrderCost entity)
    {
        var sql = "UPDATE Tl_SefareshHazineKhadamat\r\n" +
                  "SET\r\n" +
                  "   CodeHazineKhadamat = @CostTypeCode,\r\n" +
                  "   Qty = @Amount,\r\n" +
                  "   Tozihat = @Summary\r\n" +
                  "WHERE Code = @Code\r\n" +
                  "   AND CodeSefaresh = @OrderSerial";
        await _connectionContext.ExecuteAsync(sql, new DynamicParameters(entity));
    }

    /// <summary>
    /// Removes only the order row. Its cost rows in Tl_SefareshHazineKhadamat and its links in
    /// Tl_RizSanadTolid are not touched by this statement.
    /// </summary>
    public async Task DeleteAsync(long serial)
    {
        var sql = $"DELETE Tl_SefareshTolid WHERE Code = {serial}";
        await _connectionContext.ExecuteAsync(sql);
    }

    /// <summary>
    /// Like UpdateCostAsync, this matches on both the cost code and the order serial.
    /// </summary>
    public async Task DeleteCostAsync(long orderSerial, long code)
    {
        var sql = $"DELETE Tl_SefareshHazineKhadamat WHERE Code = {code} AND CodeSefaresh = {orderSerial}";
        await _connectionContext.ExecuteAsync(sql);
    }

    /// <summary>
    /// Removes one link. All three keys must match, so the same document number in another fiscal
    /// year is kept.
    /// </summary>
    public async Task DeleteDocumentLinkAsync(long orderSerial, long documentSerial,short fiscalYear)
    {
        var sql =
            $"DELETE Tl_RizSanadTolid \r\n" +
            $"WHERE CodeTolid = {orderSerial}\r\n" +
            $"   AND CodeAn_sanad = {documentSerial}\r\n" +
            $"   AND SalMaliSanad = {fiscalYear}";
        await _connectionContext.ExecuteAsync(sql);
    }

    /// <summary>
    /// Returns one order header with names resolved and production totals worked out, or null if
    /// the serial is not found. The INNER JOINs on Kala and Kala_Unit also give null when the
    /// product or unit row is missing. The Rz subquery adds up RizFactor.Qty over factors linked
    /// with CodeType 0 in the same fiscal year. For example, Qty 100 with linked production lines
    /// totalling 30 gives ProductionQty 30 and QtyRemained 70. ProductId appends "-" and the
    /// property code only when CodePartProp is not null, so "A1" with property 5 becomes "A1-5".
    /// </summary>
    public async Task<OrderHeaderDto?> GetAsync(long serial)
    {
        var sql = $"""
                   SELECT 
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
                   WHERE Tf.Code = {serial}
                   """;
        
        // QueryFirstOrDefaultAsync yields null when the query returns no row.
        var order = await _connectionContext.QueryFirstOrDefaultAsync<OrderHeaderDto>(sql);
        // Document links are loaded only for a found order, so a missing order costs a single
        // round trip.
        if (order is not null)
            order.Documents = await GetDocumentLinksAsync(serial);

        return order;
    }

    /// <summary>
    /// Returns the light status fields for the listed serials. hasAccDocument chooses between
    /// orders that already have Code_Hs_Sanad and orders that do not. The serials are joined into
    /// the IN list text with the Join extension.
    /// </summary>
    public async Task<IEnumerable<OrderLiteDto>> GetLitesAsync(IEnumerable<long> serials, bool hasAccDocument,short? fiscalYear = null)
    {
        var sql = $"""
                   SELECT 
                      Serial = Tf.Code,
                      AccDocumentNumber = Tf.Code_Hs_Sanad,
                      IsCertained = Tf.IsUpdated,
                      IsCompleted = Tf.IsEtmam,
                      RegDate = Tf.RegDateM,
                      FiscalYear = Tf.SalMali
                   FROM Tl_SefareshTolid Tf
                   WHERE Tf.Code IN ({serials.Join(",")})
                      {(hasAccDocument ? "AND Tf.Code_Hs_Sanad IS NOT NULL":"AND Tf.Code_Hs_Sanad IS NULL")}
                   """;
        
        return await _connectionContext.QueryAsync<OrderLiteDto>(sql);
    }

    /// <summary>
    /// Lists every document linked to the order, of every CodeType and every fiscal year, with no
    /// paging.
    /// </summary>
    public async Task<IEnumerable<OrderDocumentDto>> GetDocumentLinksAsync(long orderSerial)
    {
        var sql = $"""
              SELECT
                 DocumentSerial = CodeAn_sanad,
                 Type = CodeType,
                 DocumentFiscalYear = SalMaliSanad
              FROM Tl_RizSanadTolid
              WHERE CodeTolid = {orderSerial}
              """;
        
        return await _connectionContext.QueryAsync<OrderDocumentDto>(sql);
    }

    /// <summary>
    /// Builds the accounting lines for an order's production documents (CodeType 0). It returns
    /// nothing once the order has Code_Hs_Sanad. SumPrice is worked out per factor and store as
    /// SUM(SumMablagh * Zarib_Arz), with a missing Zarib_Arz counted as 1. For example, lines of
    /// 100 (no factor) and 50 (factor 2) give 200. A factor with lines in two stores gives two
    /// rows, and rows with SumPrice 0 or below are dropped.
    /// </summary>
    public async Task<IEnumerable<OrderWareHouseDocumentItemDto>> GetProductionDocumentItemsAsync(long serial)
    {
        var sql = $"""
                   SELECT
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
                      AND CodeTolid = {serial}
                   """;

        // The INNER JOIN on TarafH drops factors whose Code_Tarafh has no match. Th2 is a LEFT
        // JOIN, so Correspondent2DetailAccount can be null.
        return await _connectionContext.QueryAsync<OrderWareHouseDocumentItemDto>(sql);
    }

    /// <summary>
    /// Same query as GetProductionDocumentItemsAsync, but restricted to waste links (CodeType 2).
    /// The amounts are still taken from SumMablagh.
    /// </summary>
    public async Task<IEnumerable<OrderWareHouseDocumentItemDto>> GetWasteDocumentItemsAsync(long serial)
    {
        var sql = $"""
                   SELECT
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
                      AND CodeTolid = {serial}
                   """;

        return await _connectionContext.QueryAsync<OrderWareHouseDocumentItemDto>(sql);
    }

    /// <summary>
    /// Builds supply document lines (CodeType 1). The amount is taken from GeymatTamamShodeh, not
    /// SumMablagh. The query returns the prime-cost subsidiary and detail account codes of the
    /// factor type, not InventorySubsidiaryAccountCode.
    /// </summary>
    public async Task<IEnumerable<OrderWareHouseDocumentItemDto>> GetSupplyDocumentItemsAsync(long serial)
    {
        var sql = $"""
                   SELECT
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
                      AND CodeTolid = {serial}
                   """;

        return await _connectionContext.QueryAsync<OrderWareHouseDocumentItemDto>(sql);
    }

    /// <summary>
    /// Builds the order list for one fiscal year with its cost totals, then hands it to the base
    /// GetAllAsync together with filter, page number and sort.
    /// </summary>
    public async Task<ResultSet<OrderDto>> GetAllAsync(short fiscalYear, bool? hasAccDocument = null, bool? isCertained = null, bool? isCompleted= null,
        string? filter = null,
        string? sort = null,
        int pageNo = -1)
    {
        // The per-unit columns divide totals by the order Qty. For example, QtyFITolid 200 on Qty
        // 4 gives PrimeCostQty 50. In the Mb subquery, STATE -1 fills the supply total, 1 the
        // waste total and 0 the production total. SumCost counts only cost rows whose type has
        // IncDec > 0. Each nullable filter adds nothing when null. The ISNULL(...,0) wrappers make
        // false match rows where the flag is either null or 0.
        var sqlMain =
            $"""
             SELECT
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
                IsCertainedTitle = CASE WHEN Tf.IsUpdated=1 THEN N'{_translate.GetValue("قطعی")}' ELSE N'{_translate.GetValue("غیرقطعی")}' END,    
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
                {(isCompleted.HasValue && isCompleted.Value ? "AND ISNULL(Tf.IsEtmam,0) = 1":"")}
                {(isCompleted.HasValue && !isCompleted.Value ? "AND ISNULL(Tf.IsEtmam,0) = 0":"")}
                {(isCertained.HasValue && isCertained.Value ? "AND ISNULL(Tf.IsUpdated,0) = 1":"")}
                {(isCertained.HasValue && !isCertained.Value ? "AND ISNULL(Tf.IsUpdated,0) = 0":"")}
                {(hasAccDocument.HasValue && hasAccDocument.Value ? "AND Tf.Code_Hs_Sanad IS NOT NULL":"")}
                {(hasAccDocument.HasValue && !hasAccDocument.Value ? "AND Tf.Code_Hs_Sanad IS NULL":"")}
             """;
        // The base helper receives the finished query text, and the caller's filter, page number
        // and sort are passed on to it.
        return await this.GetAllAsync<OrderDto>(sqlMain,filter,pageNo,sort);
    }

    /// <summary>
    /// Lists one order's cost rows, with each cost type's name and posting account codes and the
    /// order store's detail account. Because the joins on the order and its Anbar are INNER, costs
    /// whose order or store row is missing are left out. Because the cost type is a LEFT JOIN, its
    /// name and account codes can be null.
    /// </summary>
    public async Task<ResultSet<OrderCostDto>> GetAllCostAsync(long orderSerial, string? filter = null, string? sort = null, int pageNo = -1)
    {
        var sqlMain = 
            $"""
             SELECT 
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
             WHERE CodeSefaresh = {orderSerial}
             """;
                
        // Calls the base paged helper with pageNo 0.
        return await this.GetAllAsync<OrderCostDto>(sqlMain, pageNo:0);
    }

    /// <summary>
    /// Produces one summary row per order and detail type. Linked documents are grouped by
    /// CodeType, and all of an order's cost rows are added in as type 3. Document amounts come from
    /// GeymatTamamShodeh for CodeType 1 and from SumMablagh otherwise. A UNION ALL takes its column
    /// names from the first branch, so the cost branch's constant 1 comes out as QtyMain. For
    /// example, costs of 100 and 50 give SumPrice 150 and QtyMain 1. WHERE 1=1 lets the optional
    /// serial condition start with AND.
    /// </summary>
    public async Task<ResultSet<OrderDetailGroupByTypeDto>> GetAllDetailGroupByTypeAsync(short fiscalYear, long? serial, string? filter = null, string? sort = null, int pageNo = -1)
    {
        var sqlMain =
            $"""
             SELECT 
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
                            WHEN Tl.CodeType = 0 THEN N'{_translate.GetValue("اعلامیه تولید")}'
                            WHEN Tl.CodeType = 1 THEN N'{_translate.GetValue("سند مصرف تولید")}'
                            WHEN Tl.CodeType = 2 THEN N'{_translate.GetValue("سند ضایعات")}'
                            ELSE N'{_translate.GetValue("سایر")}'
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
             	    DetailTypeName = N'{_translate.GetValue("هزینه تولید")}'
                FROM Tl_SefareshHazineKhadamat Rz
                INNER JOIN Tl_SefareshTolid Tl ON Tl.Code = Rz.CodeSefaresh
                WHERE Tl.SalMali = {fiscalYear}
                GROUP BY Tl.CodeCard,Tl.SalMali,Rz.CodeSefaresh,tl.IsUpdated,Tl.IsEtmam,Tl.CodeDarkhast,Tl.CodePeigiri
             )Tm   
             INNER JOIN Tl_SefareshTolid Tl ON Tl.Code = Tm.Serial
             WHERE 1=1
                {(serial.HasValue ? $"AND Tm.Serial={serial}" : "")}
             """;
                
        return await this.GetAllAsync<OrderDetailGroupByTypeDto>(sqlMain, filter, pageNo, sort);
    }

    /// <summary>
    /// Produces one row per linked document line and one per cost row, limited to a fiscal year and
    /// optionally to one detail type and one order. Cost rows have null units, QtyDetail 1 and
    /// Price equal to the cost amount. When the order has a CodePartProp, that property's name
    /// replaces DetailName on every row of the order, because Pr is joined on the order's property,
    /// not on the line.
    /// </summary>
    public async Task<ResultSet<OrderDetailDto>> GetAllDetailAsync(short fiscalYear, byte? detailTypeCode, long? serial, string? filter = null, string? sort = null, int pageNo = -1)
    {
        var sqlMain =
            $"""
             SELECT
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
                    DetailTypeName = N'{_translate.GetValue("هزینه تولید")}' ,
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
                {(detailTypeCode.HasValue ? $"AND DetailTypeCode={detailTypeCode}":"")}
                {(serial.HasValue ? $"AND T.Serial={serial}":"")}
             """;
                
        return await this.GetAllAsync<OrderDetailDto>(sqlMain, filter, pageNo, sort);
    }

    /// <summary>
    /// Returns the next card number (MAX+1, or 1 for an empty table), read under NOLOCK. The value
    /// is only a suggestion: InsertAsync inserts a positive Number as given and recomputes it under
    /// lock only when Number is 0 or less.
    /// </summary>
    public async Task<long> GetMaxNumberAsync()
    {
        var sql = "SELECT ISNULL(MAX(CodeCard),0)+1 FROM Tl_SefareshTolid WITH(NOLOCK)";
        return await _connectionContext.ExecuteScalarAsync<long>(sql);
    }

    /// <summary>
    /// True when the order has at least one cost row.
    /// </summary>
    public async Task<bool> HasCostAsync(long serial)
    {
        var sql = $"SELECT COUNT(*) FROM Tl_SefareshHazineKhadamat WHERE CodeSefaresh = {serial}";
        return await _connectionContext.ExecuteScalarAsync<long>(sql) > 0;
    }

    /// <summary>
    /// True when the order has at least one supply document link (CodeType 1).
    /// </summary>
    public async Task<bool> HasSuppliesDocumentAsync(long serial)
    {
        var sql = $"SELECT COUNT(*) FROM Tl_RizSanadTolid WHERE CodeTolid = {serial} AND CodeType = 1";
        return await _connectionContext.ExecuteScalarAsync<long>(sql) > 0;
    }

    /// <summary>
    /// True when the order has at least one waste document link (CodeType 2).
    /// </summary>
    public async Task<bool> HasWastesDocumentAsync(long serial)
    {
        var sql = $"SELECT COUNT(*) FROM Tl_RizSanadTolid WHERE CodeTolid = {serial} AND CodeType = 2";
        return await _connectionContext.ExecuteScalarAsync<long>(sql) > 0;
    }

    /// <summary>
    /// True when the order has at least one production document link (CodeType 0).
    /// </summary>
    public async Task<bool> HasProductionDocumentAsync(long serial)
    {
        var sql = $"SELECT COUNT(*) FROM Tl_RizSanadTolid WHERE CodeTolid = {serial} AND CodeType = 0";
        return await _connectionContext.ExecuteScalarAsync<long>(sql) > 0;
    }

    /// <summary>
    /// True when any order, in any fiscal year, points at this forecast through CodeCardStd.
    /// </summary>
    public async Task<bool> HasLinkForecastAsync(long forecastCode)
    {
        var sql = $"SELECT COUNT(*) FROM Tl_Sefareshtolid \r\nWHERE CodeCardStd = {forecastCode}";
        return await _connectionContext.ExecuteScalarAsync<long>(sql) > 0;
    }

    /// <summary>
    /// True when the warehouse document in that fiscal year is linked to any order, whatever its
    /// CodeType.
    /// </summary>
    public async Task<bool> HasLinkWareHouseDocumentAsync(long wareHouseDocumentSerial, short fiscalYear)
    {
        var sql = $"SELECT COUNT(*) FROM Tl_RizSanadTolid WHERE CodeAn_sanad = {wareHouseDocumentSerial} AND SalmaliSanad={fiscalYear}";
        return await _connectionContext.ExecuteScalarAsync<long>(sql) > 0;
    }

    /// <summary>
    /// Writes a general log entry keyed on "Serial" and titled with a translated label. The user
    /// code is -1 when there is no login info or the converted code is null.
    /// </summary>
    public async Task InsertLogAsync(string description, string operationName, string keyValue)
    {
        await base.InsertGeneralLogAsync(description, operationName, 
            _tokenHelper.LoginInfo?.UserCode.ToInt()??-1,
            keyValue,
            "Serial",_translate.GetValue("کارت تولید"));
    }
}
