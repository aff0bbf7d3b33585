/*
 * Reads and writes production forecast cards stored in Tl_KartStd and their cost rows in
 * Tl_HazineKhadamatKartStd, using Dapper over the connection held by the base repository. Both
 * inserts pick the next code as MAX(Code)+1 when the entity has none, and Dapper writes that code
 * back into the entity. Deleting a card removes its cost rows before the card row. Later updates
 * attach or clear the supply, waste and production document serials and set the IsUpdated flag.
 * The list query joins those serials to documents to price each card. Most statements put numeric
 * arguments straight into the SQL text and pass decimals and text as parameters.
 */
using Dapper;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Production;
using RENNOTIA.Valtelix.Application.DTOs.Production.Forecast;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Production.ForecastAggregate;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.Production;

/// <summary>
/// Builds its statements on the base repository's _connectionContext. Paging, filtering, sorting
/// and general logging are handed to inherited helpers.
/// </summary>
internal sealed class ForecastRepository : GenericRepository, IForecastRepository
{
    /// <summary>
    /// Only InsertLogAsync uses this, to read the current user's code for the log row.
    /// </summary>
    private readonly ITokenHelper _tokenHelper;
    /// <summary>
    /// Only InsertLogAsync uses this, to localise the entity title written to the log.
    /// </summary>
    private readonly ITranslate _translate;
    
    public ForecastRepository(
        IConnectionContext connectionContext,
        ITokenHelper tokenHelper,
        ITranslate translate)
        : base(connectionContext)
    {
        _tokenHelper = tokenHelper;
        _translate = translate;
    }

    public async Task InsertAsync(Forecast entity)
    {
        // When Code is 0 or less, the statement gets a leading BEGIN TRAN and a SET @Code from
        // MAX+1, and a closing COMMIT. UPDLOCK and HOLDLOCK keep the range locked from reading the
        // maximum until the insert commits. For example, if the highest existing code is 41, the
        // new row gets 42. A positive Code is inserted as given, with no transaction added.
        var query = $$"""
                      {{(entity.Code <= 0 ? " BEGIN TRAN SET @Code = (SELECT ISNULL(MAX(Code),0)+1 FROM Tl_KartStd WITH (UPDLOCK, HOLDLOCK) ) " : "")}}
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
                         0)   {{(entity.Code <= 0 ? " COMMIT " : "")}}
                      """;

        // Output(entity, x => x.Code) makes @Code an input/output parameter. After execution
        // Dapper copies its final value back into entity.Code, so the caller sees the generated
        // code.
        await _connectionContext.ExecuteAsync(query, 
            new DynamicParameters(entity)
                .Output(entity, x => x.Code));
    }

    public async Task InsertCostAsync(ForecastCost entity)
    {
        // Same MAX+1 rule as InsertAsync, but the maximum is taken across the whole cost table
        // rather than per card, and no transaction or lock hints are added. The generated code is
        // written back to entity.Code.
        var query = $$"""
                      {{(entity.Code <= 0 ? " SET @Code = (SELECT ISNULL(MAX(Code),0)+1 FROM Tl_HazineKhadamatKartStd ) " : "")}}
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
                         @Summary)
                      """;

        await _connectionContext.ExecuteAsync(query,
            new DynamicParameters(entity)
                .Output(entity, x => x.Code));
    }

    /// <summary>
    /// Deletes a card by code together with all of its cost lines.
    /// </summary>
    public async Task DeleteAsync(long code)
    {
        // The cost rows point at the card through CodeKartStd, so they are removed first and no
        // cost row is left referring to a deleted card.
        await DeleteAllCostAsync(code);
        
        var query = $"DELETE TL_KartStd WHERE Code = {code}";
        
        await _connectionContext.ExecuteAsync(query);
    }

    /// <summary>
    /// Both keys must match, so passing a cost code that belongs to another card deletes nothing.
    /// </summary>
    public async Task DeleteCostAsync(long forecastCode, long costCode)
    {
        var query = $"DELETE Tl_HazineKhadamatKartStd WHERE CodeKartStd = {forecastCode} And Code = {costCode}";
        
        await _connectionContext.ExecuteAsync(query);
    }
    
    /// <summary>
    /// Links a card to its supply document, or clears the link when documentSerial is null.
    /// GetAllAsync joins CodeSanadMasraf to the document's FC_Code in the same fiscal year to
    /// compute SupplySumPrice. A card only matches when both code and fiscalYear agree.
    /// </summary>
    public async Task UpdateSupplyDocumentSerial(long code, short fiscalYear, long? documentSerial)
    {
        // A null serial is written as the SQL keyword NULL. Otherwise the number is placed into
        // the text.
        var query = $"UPDATE TL_KartStd SET CodeSanadMasraf = {(!documentSerial.HasValue ? "NULL" : $"{documentSerial}")} WHERE Code = {code} AND SalMali = {fiscalYear}";

        await _connectionContext.ExecuteAsync(query);
    }

    /// <summary>
    /// Same as UpdateSupplyDocumentSerial, but for CodeSanadZayaat, which GetAllAsync joins to
    /// obtain WasteSumPrice.
    /// </summary>
    public async Task UpdateWasteDocumentSerial(long code, short fiscalYear, long? documentSerial)
    {
        var query = $"UPDATE TL_KartStd SET CodeSanadZayaat = {(!documentSerial.HasValue ? "NULL" : $"{documentSerial}")} WHERE Code = {code} AND SalMali = {fiscalYear}";

        await _connectionContext.ExecuteAsync(query);
    }

    /// <summary>
    /// Sets the production document serial. This one takes no null, so it cannot clear the column.
    /// </summary>
    public async Task UpdateProductionDocumentSerial(long code, short fiscalYear, long documentSerial)
    {
        var query = $"UPDATE TL_KartStd SET CodeSanadTolid = {documentSerial} WHERE Code = {code} AND SalMali = {fiscalYear}";

        await _connectionContext.ExecuteAsync(query);
    }
    
    /// <summary>
    /// Sets IsUpdated, which the read queries expose as IsCertained, on every listed card in one
    /// statement. The codes are joined with commas inside IN (...), so at least one code must be
    /// passed. Unlike the serial updates, fiscal year is not checked.
    /// </summary>
    public async Task UpdateCertainedStateAsync(bool isCertained, IEnumerable<long> codes)
    {
        var query = $"UPDATE TL_KartStd SET IsUpdated={isCertained.ToInt()} WHERE Code IN ({codes.Join(",")})";

        await _connectionContext.ExecuteAsync(query);
    }
    
    /// <summary>
    /// Rewrites the cost type, amount and description of one cost line of one card. Radif and the
    /// link to the card stay unchanged. Amount and summary go as parameters, and the codes are
    /// placed into the text.
    /// </summary>
    public async Task UpdateCostAsync(long forecastCode, long costCode, long costTypeCode, decimal amount, string summary)
    {
        var query = $"""
                      UPDATE Tl_HazineKhadamatKartStd 
                      SET 
                         CodeHazineKhadamat = {costTypeCode},
                         Qty = @Amount,
                         Tozihat = @Summary
                      WHERE CodeKartStd = {forecastCode} And Code = {costCode}
                      """;

        await _connectionContext.ExecuteAsync(query, new { Summary = summary, Amount = amount });
    }

    /// <summary>
    /// Returns one card with its formula, unit, product and request names, or null when no row
    /// matches. Tl_Formula, Kala and Kala_Unit are inner joins, so a card whose formula, product or
    /// unit row is missing also yields null. The request, its correspondent and the part property
    /// are left joins and may come back empty.
    /// </summary>
    public async Task<ForecastLiteDto?> GetAsync(long code)
    {
        // ProductName prefers the part property name and falls back to the Kala name. ProductId
        // appends '-' and the property code to Shenaseh. For example, Shenaseh A10 with
        // CodePartProp 7 gives A10-7. With no property, '-' + NULL is NULL and ISNULL turns the
        // suffix into an empty string.
        var query = $"""
                      SELECT 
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
                      WHERE Tf.Code = {code}
                      """;

        return await _connectionContext.QueryFirstOrDefaultAsync<ForecastLiteDto>(query);
    }
    
    /// <summary>
    /// Lists a fiscal year's cards with remaining quantity and cost figures. The base GetAllAsync
    /// then applies filter, sort and pageNo to the query. hasRemained true keeps only cards still
    /// to be produced. False and null both apply no remaining-quantity filter. productCode and
    /// productPropertyCode add equality filters only when they have a value.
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
        // QtyRemained is Qty minus the summed Qty of Tl_SefareshTolid rows whose CodeCardStd
        // points at the card. For example, Qty 100 with rows of 30 and 45 leaves 25.
        // ProductionSumPrice is supply plus SumHazineh minus waste minus SumKhadamat.
        // ProductionPrice divides that by Tf.Qty and rounds to a whole number. For example, 1000 +
        // 200 - 100 - 50 = 1050, and over Qty 10 gives 105. Cards with no linked supply or waste
        // document get NULL from the left joins, which ISNULL turns into 0.
        var query = $"""
                      SELECT 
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
                         {(hasRemained.HasValue && hasRemained.Value ? "AND ISNULL(Tf.Qty,0)-ISNULL(St.ProducedQty,0) > 0" : "")}
                         {(productCode.HasValue ? $"AND Tf.CodeKala = {productCode}" : "")}
                         {(productPropertyCode.HasValue ? $"AND Tf.CodePartProp = {productPropertyCode}" : "")}
                      """;

        return await GetAllAsync<ForecastDto>(query, filter, pageNo, sort);
    }

    public async Task<ResultSet<ForecastCostDto>> GetAllCostAsync(long code, string? filter = null, string? sort = null, int pageNo = -1)
    {
        // Returns the cost lines of one card, with Qty exposed as Amount. The inner join to
        // Tl_HazinehKhadamatTypes leaves out any line whose cost type row is missing. Filtering,
        // sorting and paging are applied by the base GetAllAsync.
        var query = $"""
                      SELECT 
                         T1.Code,
                         Amount = Qty,
                         CostTypeCode = CodeHazineKhadamat,
                         CostTypeName = T2.Name,
                         Summary = T1.Tozihat
                      FROM Tl_HazineKhadamatKartStd T1
                      INNER JOIN Tl_HazinehKhadamatTypes T2 ON T1.CodeHazineKhadamat = T2.Code
                      WHERE CodeKartStd = {code}
                      """;

        return await GetAllAsync<ForecastCostDto>(query, filter, pageNo, sort);
    }
    
    /// <summary>
    /// Returns the next free code rather than the current maximum: 1 on an empty table, 42 when the
    /// highest code is 41. No lock is taken, so the value can already be in use by the time a
    /// caller inserts with it.
    /// </summary>
    public async Task<long> GetMaxCodeAsync()
    {
        var query = $"SELECT ISNULL(MAX(Code),0)+1 FROM Tl_KartStd";

        return await _connectionContext.ExecuteScalarAsync<long>(query);
    }
    
    /// <summary>
    /// Returns the database function dbo.GetAverage_In_New's result for the product. The function
    /// receives unit before fiscal year, which is a different order from this method's parameters.
    /// A missing property code is passed through ToLong().
    /// </summary>
    public async Task<decimal> CalculatePriceAvarageIn(
        long productCode,
        long? productPropertyCode,
        long unitCode,
        short fiscalYear)
    {
        var query = $"SELECT 1*( dbo.GetAverage_In_New({productCode},{unitCode},{fiscalYear},{productPropertyCode.ToLong()}))";

        return await _connectionContext.ExecuteScalarAsync<decimal>(query);
    }
    
    /// <summary>
    /// Same call shape as CalculatePriceAvarageIn, using dbo.GetLast_Buy_New instead.
    /// </summary>
    public async Task<decimal> CalculatePriceLastIn(
        long productCode,
        long? productPropertyCode,
        long unitCode,
        short fiscalYear)
    {
        var query = $"SELECT 1*( dbo.GetLast_Buy_New({productCode},{unitCode},{fiscalYear},{productPropertyCode.ToLong()}))";

        return await _connectionContext.ExecuteScalarAsync<decimal>(query);
    }
    
    /// <summary>
    /// True when at least one forecast card references the formula through CodeFormula, in any
    /// fiscal year.
    /// </summary>
    public async Task<bool> HasLinkFormulaAsync(long formulaSerial)
    {
        var query = $"SELECT COUNT(*) FROM TL_KartStd WHERE CodeFormula = {formulaSerial}";

        var result = await _connectionContext.ExecuteScalarAsync<long>(query);

        return result > 0;
    }
    
    /// <summary>
    /// Writes a general log entry for forecast cards. It records Code as the key column name and a
    /// translated entity title. When no login info is available, the user code falls back to 0.
    /// </summary>
    public async Task InsertLogAsync(string description, string operationName, string? keyValue)
    {
        await InsertGeneralLogAsync(
            description,
            operationName,
            _tokenHelper.LoginInfo?.UserCode.ToInt() ?? 0,
            keyValue,
            nameof(Forecast.Code),
            _translate.GetValue("کارت پیش بینی تولید")
        );
    }
    
    /// <summary>
    /// Removes every cost line of a card. A card with no cost lines simply deletes nothing.
    /// DeleteAsync calls this before removing the card itself.
    /// </summary>
    private async Task DeleteAllCostAsync(long code)
    {
        var query = $"DELETE FROM Tl_HazineKhadamatKartStd WHERE CodeKartStd = {code}";
        
        await _connectionContext.ExecuteAsync(query);
    }
}
