/*
 * Stores and reads forecast cards in Tl_KartStd and their cost lines in Tl_HazineKhadamatKartStd
 * through Dapper, building the SQL text on each call and running it on the inherited
 * _connectionContext. When the caller passes no Code, the inserts let the database pick the next
 * one and copy it back into the entity. Deletes remove a card's cost lines before the card itself.
 * Updates set document serial columns, the IsUpdated flag and single cost lines. Reads return one
 * card, a paged list with remaining quantity and derived prices, or a card's cost lines, and the
 * inherited GetAllAsync handles filtering, sorting and paging.
 */
using Dapper;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Production;
using RENNOTIA.Valtelix.Application.DTOs.Production.Forecast;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Production.ForecastAggregate;


namespace RENNOTIA.Valtelix.Infrastructure.Persistence.Production;

/// <summary>
/// Forecast cards and their cost lines share one repository, so card deletion and cost queries can
/// use the same connection context and table names.
/// </summary>
internal sealed class ForecastRepository: GenericRepository,IForecastRepository
{
    /// <summary>
    /// Read only by InsertLogAsync, to take the logged-in user's code for the audit entry.
    /// </summary>
    private readonly ITokenHelper _tokenHelper;
    /// <summary>
    /// Read only by InsertLogAsync, to translate the title of the logged entity.
    /// </summary>
    private readonly ITranslate _translate;


    /// <summary>
    /// The connection context goes to the base repository, which exposes it as _connectionContext
    /// for every query here.
    /// </summary>
    public ForecastRepository(IConnectionContext connectionContext,
        ITokenHelper tokenHelper,
        ITranslate translate
        ) : base(connectionContext)
    {
        _tokenHelper = tokenHelper;
        _translate = translate;
    }

    #region insert methods

    /// <summary>
    /// Writes one card row and maps entity properties to columns by parameter name (for example
    /// FiscalYear to SalMali and Summary to Tozihat). IsUpdated always starts at 0.
    /// </summary>
    public async Task InsertAsync(Forecast entity)
    {
        // With Code <= 0, the SQL opens a transaction and computes the next Code under UPDLOCK and
        // HOLDLOCK. This holds the range lock until the COMMIT appended after the VALUES list, so
        // two concurrent inserts cannot read the same maximum. Example: highest Code 41 gives 42,
        // and an empty table gives ISNULL(NULL,0)+1 = 1. With a positive Code, neither the
        // transaction text nor the COMMIT is emitted and the caller's Code is used.
        var whereRemain = entity.Code <= 0 ? " BEGIN TRAN SET @Code = (SELECT ISNULL(MAX(Code),0)+1 FROM Tl_KartStd WITH (UPDLOCK, HOLDLOCK) ) " : "";
        var sql = $@"{whereRemain}
INSERT INTO Tl_KartStd(
   Code,
   SalMali,
   CodeDarkhast,
   CodeFormula,
   Name,
   CodeAnbar,
   CodeKala,
   CodePartProp,
   CodeUnit,
   Qty,
   RegDate,
   RegDateM,
   CodePeigiri,
   DatePeigiri,
   DatePeigiriM,
   Tozihat,
   IsUpdated)
VALUES(
   @Code,
   @FiscalYear,
   @RequestCode,
   @FormulaSerial,
   @Name,
   @StoreCode,
   @ProductCode,
   @ProductPropertyCode,
   @UnitCode,
   @Qty,
   @RegDateFa,
   @RegDate,
   @TrackingCode,
   @TrackingDateFa,
   @TrackingDate,
   @Summary,
   0)   {(entity.Code <= 0 ? " COMMIT " : "")}";

        // Dapper's Output binds @Code as an output parameter and writes its final value back into
        // entity.Code once the command has run. This lets callers read the assigned Code after the
        // await.
        await _connectionContext.ExecuteAsync(sql,
            new DynamicParameters(entity).Output(entity, x => x.Code));
    }

    /// <summary>
    /// Inserts one cost line linked to its card through ForecastCode (column CodeKartStd). Index
    /// becomes Radif and Amount becomes Qty.
    /// </summary>
    public async Task InsertCostAsync(ForecastCost entity)
    {

        // Same next-Code rule as InsertAsync, computed over the cost table. Here there is no
        // transaction or lock hint around the SELECT.
        var whereClause = entity.Code <= 0 ? " SET @Code = (SELECT ISNULL(MAX(Code),0)+1 FROM Tl_HazineKhadamatKartStd ) " : "";
        var sql = $@"{whereClause}
INSERT INTO Tl_HazineKhadamatKartStd(
   Code,
   Radif,
   CodeKartStd,
   CodeHazineKhadamat,
   Qty,
   Tozihat)
VALUES (
   @Code,
   @Index,
   @ForecastCode,
   @CostTypeCode,
   @Amount,
   @Summary)";

        // As in InsertAsync, the Code used in the INSERT is copied back into entity.Code.
        await _connectionContext.ExecuteAsync(sql,
            new DynamicParameters(entity).Output(entity, x => x.Code));
    }

    #endregion

    #region delete methods

    /// <summary>
    /// Removes every cost line whose CodeKartStd equals the card code first, then the card row
    /// itself, so no cost line is left naming a deleted card.
    /// </summary>
    public async Task DeleteAsync(long code)
    {
        await DeleteAllCostAsync(code);

        var sql = $@"DELETE TL_KartStd WHERE Code = {code}";

        await _connectionContext.ExecuteAsync(sql, null);
    }

    /// <summary>
    /// Deletes a single cost line only if it belongs to the given card. Both keys must match, so a
    /// cost code from another card deletes nothing.
    /// </summary>
    public async Task DeleteCostAsync(long forecastCode, long costCode)
    {
        var sql = $@"DELETE Tl_HazineKhadamatKartStd WHERE CodeKartStd = {forecastCode} And Code = {costCode}";

        await _connectionContext.ExecuteAsync(sql, null);
    }

    /// <summary>
    /// Used only by DeleteAsync, before the card row is removed.
    /// </summary>
    private async Task DeleteAllCostAsync(long code)
    {
        var sql = $@"DELETE FROM Tl_HazineKhadamatKartStd WHERE CodeKartStd = {code}";

        await _connectionContext.ExecuteAsync(sql, null);
    }

    #endregion

    #region Update methods

    /// <summary>
    /// A null serial is written as the SQL literal NULL, which clears the column, and any other
    /// value is written as the number. The row must match both Code and SalMali, so a wrong fiscal
    /// year changes no row.
    /// </summary>
    public async Task UpdateSupplyDocumentSerial(long code, short fiscalYear, long? documentSerial)
    {
        var sql = $@"UPDATE TL_KartStd SET CodeSanadMasraf = {(documentSerial == null ? "NULL" : $"{documentSerial}")} WHERE Code = {code} AND SalMali = {fiscalYear}";

        await _connectionContext.ExecuteAsync(sql, null);
    }

    /// <summary>
    /// Same pattern as UpdateSupplyDocumentSerial, but it writes CodeSanadZayaat.
    /// </summary>
    public async Task UpdateWasteDocumentSerial(long code, short fiscalYear, long? documentSerial)
    {
        var sql = $@"UPDATE TL_KartStd SET CodeSanadZayaat = {(documentSerial == null ? "NULL" : $"{documentSerial}")} WHERE Code = {code} AND SalMali = {fiscalYear}";

        await _connectionContext.ExecuteAsync(sql, null);
    }

    /// <summary>
    /// Unlike the other two serial updates, this one takes a non-nullable serial, so it can only
    /// set CodeSanadTolid and never clear it.
    /// </summary>
    public async Task UpdateProductionDocumentSerial(long code, short fiscalYear, long documentSerial)
    {
        var sql = $@"UPDATE TL_KartStd SET CodeSanadTolid = {documentSerial} WHERE Code = {code} AND SalMali = {fiscalYear}";

        await _connectionContext.ExecuteAsync(sql, null);
    }

    /// <summary>
    /// Sets IsUpdated on every card whose Code appears in codes. The flag comes from ToInt and the
    /// IN list from codes.Join(), and the rows are matched by Code alone, without a fiscal year.
    /// </summary>
    public async Task UpdateCertainedStateAsync(bool isCertained,IEnumerable<long> codes)
    {
        var sql = $@"UPDATE TL_KartStd SET IsUpdated={isCertained.ToInt()} WHERE Code IN ({codes.Join()})";

        await _connectionContext.ExecuteAsync(sql, null);
    }

    public async Task UpdateCostAsync(long forecastCode, long costCode, long costTypeCode, decimal amount, string summary)
    {
        var sql = $@"UPDATE Tl_HazineKhadamatKartStd 
SET 
   CodeHazineKhadamat = {costTypeCode},
   Qty = @Amount,
   Tozihat = @Summary
WHERE CodeKartStd = {forecastCode} And Code = {costCode}";

        await _connectionContext.ExecuteAsync(sql, new {Summary = summary, Amount = amount});
    }

    #endregion

    #region Get methods

    /// <summary>
    /// Returns null when no card has this Code. It also returns null when the card's product,
    /// formula or unit row is missing, because those three joins are INNER while property, request
    /// and correspondent are LEFT. ProductName prefers the property name over the product name.
    /// ProductId appends '-' and CodePartProp only when CodePartProp is not NULL. Example: Shenaseh
    /// 'A10' with CodePartProp 7 gives 'A10-7', and with no property gives 'A10'.
    /// </summary>
    public async Task<ForecastLiteDto?> GetAsync(long code)
    {
        var sql = $@"SELECT 
   Tf.Code,
   Tf.Name,
   FormulaSerial = CodeFormula,
   FormulaName = Fl.Name,
   Summary = Tf.Tozihat,
   TrackingCode = Tf.CodePeigiri,
   RequestCode = CodeDarkhast,
   ProductCode = Tf.CodeKala,
   ProductPropertyCode = Tf.CodePartProp,
   UnitCode = Tf.CodeUnit,
   UnitName = Un.Name,
   Tf.Qty,
   StoreCode = Tf.CodeAnbar,
   WastesDocumentSerial = CodesanadZayaat,
   SuppliesDocumentSerial = CodeSanadMasraf,
   ProductionDocumentSerial = CodeSanadTolid,
   FiscalYear = SalMali,
   IsCertained = IsUpdated,
   ProductName = ISNULL(Pr.Name,Ka.Name),
   ProductId = Shenaseh + ISNULL('-' + CAST(Tf.CodePartProp as varchar),''),
   CorrespondentName = Th.FullNameFamil,
   CorrespondentCode = Sf.CodeTarafH 
FROM TL_KartStd Tf
INNER JOIN Kala Ka ON Ka.Code = Tf.Codekala  
INNER JOIN Tl_Formula Fl ON Fl.Code = Tf.CodeFormula
LEFT JOIN An_PartProperty Pr ON Pr.Code = Tf.CodePartProp  
LEFT JOIN Tl_DarkhastTolid Sf ON Sf.Code = Tf.CodeDarkhast  
LEFT JOIN Tarafhv Th ON Th.Code = Sf.CodeTarafH    
INNER JOIN Kala_Unit Un ON Un.Code = Tf.CodeUnit      
WHERE Tf.Code = {code}";

        return await _connectionContext.QueryFirstOrDefaultAsync<ForecastLiteDto>(sql, null);
    }

    /// <summary>
    /// Lists cards of one fiscal year for paging. QtyRemained is Qty minus the summed Qty of
    /// Tl_SefareshTolid rows whose CodeCardStd is the card. Example: Qty 100 with orders of 30 and
    /// 20 gives 50.
    /// </summary>
    public async Task<ResultSet<ForecastDto>> GetAllAsync(
        short fiscalYear,
        bool? hasRemained,
        long? productCode = null,
        long? productPropertyCode = null,
        string? filter = null,
        string? sort = null,
        int pageNo = -1)
    {
        // Subquery Ms prices the document named by CodeSanadMasraf, and Zy, built the same way,
        // prices the one named by CodeSanadZayaat. Each sums the detail rows per document after
        // the FT_CodeMoadel and Ka_IsServices filters, then applies header and row discounts and
        // taxes to give TotalPriceIn and TotalPriceOut. HH splits cost lines by the sign of their
        // type's IncDec: positive types go into SumHazineh, negative ones into SumKhadamat, and
        // types with IncDec 0 go into neither. ProductionSumPrice is supply + SumHazineh − waste −
        // SumKhadamat. Example: 1000 + 200 − 100 − 50 = 1050. With Qty 10, ProductionPrice is
        // ROUND(105,0). A card with no matching document or cost rows counts that part as 0
        // through ISNULL.
        var sql = $@"SELECT 
   Code = Tf.Code,
   TrackingCode = Tf.CodePeigiri,
   TrackingDate = Tf.DatePeigiriM,
   RequestCode = CodeDarkhast,
   FormulaSerial = Tf.CodeFormula,
   IsCertained = isupdated,
   IsCertainedTitle = CASE WHEN isupdated=1 THEN N'قطعی' ELSE N'غیر قطعی' END,   
   ProductCode = Tf.CodeKala,
   ProductPropertyCode = Tf.CodePartProp,
   ProductId = Shenaseh + ISNULL('-' + CAST(Tf.CodePartProp as varchar),''),
   ProductName = ISNULL(Pr.Name,Ka.Name),
   ProductGroupName = Gr.Name,
   ProductGroupCode = Gr.Code,
   UnitCode = Tf.CodeUnit,
   UnitName = Un.Name,
   CorrespondentName = Th.FullNameFamil,
   CorrespondentCode = Sf.CodeTarafH ,
   Tf.Qty,
   QtyRemained = ISNULL(Tf.Qty,0)-ISNULL(St.ProducedQty,0),
   SupplySumPrice = ISNULL(Ms.TotalPriceIn+Ms.TotalPriceOut ,0), 
   SupplyCorrespondentName = Ms.TH_FullNameFamil,
   SuppliesDocumentSerial = Tf.CodeSanadMasraf,
   WasteSumPrice = ISNULL(Zy.TotalPriceIn+Zy.TotalPriceOut ,0),
   WasteCorrespondentName = Zy.TH_FullNameFamil,
   WastesDocumentSerial = Tf.CodeSanadZayaat,
   ProductionPrice = ROUND((ISNULL(Ms.TotalPriceIn+Ms.TotalPriceOut,0) + ISNULL(SumHazineh,0) - ISNULL(Zy.TotalPriceIn+Zy.TotalPriceOut,0) - ISNULL(SumKhadamat,0)) / TF.Qty ,0),     
   ProductionSumPrice = ISNULL(Ms.TotalPriceIn+Ms.TotalPriceOut,0) + ISNULL(SumHazineh,0) - ISNULL(Zy.TotalPriceIn+Zy.TotalPriceOut,0) - ISNULL(SumKhadamat,0),
   SumCost = ISNULL(SumHazineh,0),
   FiscalYear = Tf.SalMali,
   RegDate = Tf.RegDateM,
   Name = Tf.Name,
   FormulaName = F.Name,
   Summary = Tf.Tozihat,
   ProductionDocumentSerial = CodeSanadTolid,
   StoreCode = Tf.CodeAnbar
FROM TL_KartStd Tf
LEFT JOIN Tl_Formula F ON F.Code = Tf.CodeFormula
LEFT JOIN (
   SELECT 
	    ForecastCode = CodeCardStd, 
	    ProducedQty=Sum(Isnull(Qty,0)) 
   FROM Tl_SefareshTolid 
   GROUP BY CodeCardStd
)St ON St.ForecastCode = Tf.Code
INNER JOIN Kala Ka ON Ka.Code = Tf.Codekala      
INNER JOIN Kala_Unit Un ON Un.Code = Tf.CodeUnit      
LEFT JOIN Tl_DarkhastTolid Sf ON Sf.Code = Tf.CodeDarkhast  
LEFT JOIN Tarafhv Th ON Th.Code = Sf.CodeTarafH    
LEFT JOIN Kala_Grp Gr ON Gr.Code = Ka.ParentCode    
LEFT JOIN An_PartProperty Pr ON Pr.Code = Tf.CodePartProp  
LEFT JOIN(
   SELECT
       FC.*, 
       RZ.RZ_Qty_Fi_In , 
       TotalPriceIn = CASE WHEN RZ.RZ_Qty_Fi_In > 0 THEN RZ.RZ_Qty_Fi_In - ISNULL(Fc_Takhfif,0) + ISNULL(Fc_MablaghMaliat ,0) + ISNULL(Fc_MablaghAvarez ,0) - ISNULL(SumTakhfifRiz,0) + ISNULL(Rz.SumMaliyatRiz,0) + ISNULL(Rz.SumAvarezRiz  ,0) ELSE 0 END,                           
       TotalPriceOut= CASE WHEN RZ.RZ_Qty_Fi_Out> 0 THEN RZ.RZ_Qty_Fi_Out - ISNULL(Fc_Takhfif,0) + ISNULL(Fc_MablaghMaliat ,0) + ISNULL(Fc_MablaghAvarez ,0) - ISNULL(SumTakhfifRiz,0) + ISNULL(Rz.SumMaliyatRiz ,0) + ISNULL(Rz.SumAvarezRiz  ,0) ELSE 0 END,                           
       RZ.RZ_Qty_Fi_Out, 
       RZ.GeymatTamamShodeh, 
       RZ.SUD_NAKHALES,                           
       SumAvarezRiz  = Isnull(Rz.SumAvarezRiz,0), 
       SumMaliyatRiz=Isnull(Rz.SumMaliyatRiz,0),                           
       SumTakhfifRiz = IsNull(SumTakhfifRiz  ,0), 
       NameGrpTarafH=Hg.Name,                           
       NameBazaryab  = IsNull(Bz.Name,Space(1))+Space(1)+IsNull(Bz.Famil,Space(1)) ,                           
       Name_Gatee = Case when FC.fc_Gatee= 1 then N'قطعی' else N'غیر قطعی' end       
   FROM V_An_Sanad FC 
   LEFT JOIN Th_TarafHGroups Hg On Hg.Code = Fc.TH_CodeGrp                  
   LEFT JOIN TarafH Bz On Bz.Code = Fc.Fc_BazarYab     
   INNER JOIN (
       SELECT
           RZ_Factor_No,  
           Rz_SalMali  ,                                      
           RZ_Qty_Fi_In = SUM(RZ_Qty_Fi_In ), 
           RZ_Qty_Fi_Out = SUM(RZ_Qty_Fi_Out),                                        
           SumTakhfifRiz = Sum(Takhfif_Riz  ),                                        
           GeymatTamamShodeh = SUM(IsNull(GeymatTamamShodeh,0)),                                        
           SumMaliyatRiz = Sum(Rz_maliyat),                                         
           SumAvarezRiz = Sum(Rz_Avarez ),                                         
           SUD_NAKHALES = SUM(SUD_NAKHALES) 
       FROM (
           SELECT 
	            FC.*, 
	            RZ.*, 
	            GeymatTamamShodeh=Rz_GeymatTamamShodeh,                                               
	            Takhfif_Riz  = Rz_Takhfif_Riz ,                                               
	            SUD_NAKHALES = CASE WHEN FC.FT_CodeMoadel IN (2,4,5,8,9,10,11,12,16,21,22) THEN 0 ELSE (ISNULL(RZ_Qty_Fi_Out,0)-ISNULL(Rz_GeymatTamamShodeh ,0)) END                                     
           FROM V_An_Sanad FC                                         
           INNER JOIN Full_RizFactor RZ ON FC_Code=RZ_Factor_No AND Rz_SalMali=Fc_SalMali 
       ) Tmp
       WHERE FT_CodeMoadel In (0,1,2,10,13,20,6,7,8,11,12,14,15,19,22,23)       
           AND Ka_IsServices=0  
       GROUP BY RZ_Factor_No, Rz_SalMali      
   )Rz ON RZ.RZ_Factor_No = FC.FC_Code AND Rz.Rz_SalMali=Fc.Fc_SalMali 
   INNER JOIN TL_KartStd Tr ON Tr.CodeSanadMasraf = Fc.FC_Code AND Tr.Salmali = Fc.Fc_SalMali
) Ms ON Ms.Fc_Code = Tf.CodeSanadMasraf AND Ms.Fc_SalMali = Tf.SalMali 
LEFT JOIN (
   SELECT
       FC.*, 
       RZ.RZ_Qty_Fi_In,
       TotalPriceIn = CASE WHEN RZ.RZ_Qty_Fi_In > 0 THEN RZ.RZ_Qty_Fi_In - ISNULL(Fc_Takhfif,0) + ISNULL(Fc_MablaghMaliat,0) + ISNULL(Fc_MablaghAvarez,0) - ISNULL(SumTakhfifRiz,0) + ISNULL(Rz.SumMaliyatRiz,0) + ISNULL(Rz.SumAvarezRiz,0) ELSE 0 END,                           
       TotalPriceOut= CASE WHEN RZ.RZ_Qty_Fi_Out> 0 THEN RZ.RZ_Qty_Fi_Out - ISNULL(Fc_Takhfif,0) + ISNULL(Fc_MablaghMaliat,0) + ISNULL(Fc_MablaghAvarez,0) - ISNULL(SumTakhfifRiz,0) + ISNULL(Rz.SumMaliyatRiz,0) + ISNULL(Rz.SumAvarezRiz,0) ELSE 0 END,                           
       RZ.RZ_Qty_Fi_Out, 
       RZ.GeymatTamamShodeh, 
       RZ.SUD_NAKHALES,                           
       SumAvarezRiz = ISNULL(Rz.SumAvarezRiz,0), 
       SumMaliyatRiz = ISNULL(Rz.SumMaliyatRiz,0), 
       SumTakhfifRiz = ISNULL(SumTakhfifRiz,0), 
       NameGrpTarafH = Hg.Name,                           
       NameBazaryab = ISNULL(Bz.Name,Space(1))+Space(1)+ISNULL(Bz.Famil,Space(1)) ,                           
       Name_Gatee = CASE WHEN FC.fc_Gatee= 1 THEN N'قطعی' else N'غیر قطعی' END        
   FROM V_An_Sanad FC 
   LEFT JOIN Th_TarafHGroups Hg ON Hg.Code = Fc.TH_CodeGrp                  
   LEFT JOIN TarafH Bz ON Bz.Code = Fc.Fc_BazarYab   
   INNER JOIN (
       SELECT
           RZ_Factor_No,  
           Rz_SalMali,                                      
           RZ_Qty_Fi_In = SUM(RZ_Qty_Fi_In ),                                        
           RZ_Qty_Fi_Out = SUM(RZ_Qty_Fi_Out),                                        
           SumTakhfifRiz = Sum(Takhfif_Riz  ),                                        
           GeymatTamamShodeh = SUM(IsNull(GeymatTamamShodeh,0)),                                        
           SumMaliyatRiz = Sum(Rz_maliyat),                                         
           SumAvarezRiz = Sum(Rz_Avarez ),                                         
           SUD_NAKHALES = SUM(SUD_NAKHALES) 
       FROM (
           SELECT 
	            FC.*, 
	            RZ.*, 
	            GeymatTamamShodeh = Rz_GeymatTamamShodeh,                                               
	            Takhfif_Riz = Rz_Takhfif_Riz ,                                               
	            SUD_NAKHALES = CASE WHEN FC.FT_CodeMoadel IN (2,4,5,8,9,10,11,12,16,21,22) THEN 0 ELSE (ISNULL(RZ_Qty_Fi_Out,0)-ISNULL(Rz_GeymatTamamShodeh ,0)) END                                     
           FROM V_An_Sanad FC                                         
           INNER JOIN Full_RizFactor RZ ON FC_Code = RZ_Factor_No AND Rz_SalMali = Fc_SalMali      
       ) Tmp  
       WHERE FT_CodeMoadel IN (0,1,2,10,13,20,6,7,8,11,12,14,15,19,22,23)       
           AND Ka_IsServices=0
       GROUP BY RZ_Factor_No, Rz_SalMali   
   ) Rz ON RZ.RZ_Factor_No = FC.FC_Code AND Rz.Rz_SalMali = Fc.Fc_SalMali  
   INNER JOIN TL_KartStd Tr ON Tr.CodesanadZayaat = Fc.FC_Code AND Tr.Salmali = Fc.Fc_SalMali
) Zy ON Zy.Fc_Code = Tf.CodesanadZayaat AND Zy.Fc_SalMali = Tf.SalMali  
LEFT JOIN (
   SELECT 
       CodeKartStd, 
       SumHazineh =Sum(Case When IncDec>0 then Qty Else 0 End),                                  
       SumKhadamat=Sum(Case When IncDec<0 then Qty Else 0 End)        
   FROM Tl_HazineKhadamatKartStd Hk 
   INNER JOIN Tl_HazinehKhadamatTypes Ht ON Ht.Code = Hk.CodeHazineKhadamat              
   GROUP BY CodeKartStd   
) HH On Hh.CodeKartStd=Tf.Code 
WHERE SalMali = {fiscalYear}
   {(hasRemained != null && hasRemained.Value ? "AND ISNULL(Tf.Qty,0)-ISNULL(St.ProducedQty,0) > 0" : "")}
   {(productCode == null ? "" : $"AND Tf.CodeKala = {productCode}")}
   {(productPropertyCode == null ? "" : $"AND Tf.CodePartProp = {productPropertyCode}")}";


        // Hands the assembled SQL to the inherited GetAllAsync, together with the caller's filter,
        // page number and sort.
        return await GetAllAsync<ForecastDto>(sql, filter, pageNo, sort);
    }

    /// <summary>
    /// Lists one card's cost lines with their type names. Because the join to
    /// Tl_HazinehKhadamatTypes is INNER, a line whose type row is missing is not returned.
    /// </summary>
    public async Task<ResultSet<ForecastCostDto>> GetAllCostAsync(long code, string? filter = null, string? sort = null, int pageNo = -1)
    {
        var sql = $@"SELECT 
   T1.Code,
   Amount = Qty,
   CostTypeCode = CodeHazineKhadamat,
   CostTypeName = T2.Name,
   Summary = T1.Tozihat
FROM Tl_HazineKhadamatKartStd T1
INNER JOIN Tl_HazinehKhadamatTypes T2 ON T1.CodeHazineKhadamat = T2.Code
WHERE CodeKartStd = {code}";

        return await GetAllAsync<ForecastCostDto>(sql, filter, pageNo, sort);
    }

    /// <summary>
    /// Uses the same expression as InsertAsync, so it gives 1 on an empty table and otherwise one
    /// above the highest Code.
    /// </summary>
    public async Task<long> GetMaxCodeAsync()
    {
        var sql = $@"SELECT ISNULL(MAX(Code),0)+1 FROM Tl_KartStd";

        return await _connectionContext.ExecuteScalarAsync<long>(sql, null);
    }

    /// <summary>
    /// Returns the value of the database function dbo.GetAverage_In_New for the product, unit,
    /// fiscal year and the property code given by productPropertyCode.ToLong(-1), in that argument
    /// order.
    /// </summary>
    public async Task<decimal> CalculatePriceAvarageIn(long productCode, long? productPropertyCode, long unitCode, short fiscalYear)
    {
        var sql = $@"SELECT 1*( dbo.GetAverage_In_New({productCode},{unitCode},{fiscalYear},{productPropertyCode.ToLong(-1)}))";

        return await _connectionContext.ExecuteScalarAsync<decimal>(sql, null);
    }

    /// <summary>
    /// Same argument order as CalculatePriceAvarageIn, but it calls dbo.GetLast_Buy_New.
    /// </summary>
    public async Task<decimal> CalculatePriceLastIn(long productCode, long? productPropertyCode, long unitCode, short fiscalYear)
    {
        var sql = $@"SELECT 1*( dbo.GetLast_Buy_New({productCode},{unitCode},{fiscalYear},{productPropertyCode.ToLong(-1)}))";

        return await _connectionContext.ExecuteScalarAsync<decimal>(sql, null);
    }

    /// <summary>
    /// True when at least one card, in any fiscal year, has CodeFormula equal to formulaSerial.
    /// </summary>
    public async Task<bool> HasLinkFormulaAsync(long formulaSerial)
    {
        var sql = $@"SELECT COUNT(*) FROM TL_KartStd WHERE CodeFormula = {formulaSerial}";

        return await _connectionContext.ExecuteScalarAsync<long>(sql, null) > 0;
    }

    #endregion

    #region log methods

    /// <summary>
    /// Writes an audit entry through the inherited InsertGeneralLogAsync. The key column is named
    /// "Code" and the title comes from _translate. The user code is 0 when no login info is
    /// present.
    /// </summary>
    public async Task InsertLogAsync(string description, string operationName, string keyValue)
    {
        await InsertGeneralLogAsync(description, operationName, _tokenHelper.LoginInfo?.UserCode.ToInt() ?? 0, keyValue, "Code", _translate.GetValue("کارت پیش بینی تولید"), "");
    }
    #endregion

}
