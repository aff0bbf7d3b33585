/*
 * Builds SQL text for a summary report over the line rows of Full_Factor_RizFactor, with one fixed
 * query for each supported SaleLevels value. Every query sums those rows in a subquery grouped by
 * one key, such as FC_State, RZ_Code_kala, KA_Code_grp, FC_Code_Tarafh, RZ_Code_Anbar or
 * SUBSTRING(FC_DateF,6,2). It then joins those totals onto the table that lists that key.
 * SaleQuery keeps no state, and the constructor only forwards its services to BaseService. The
 * returned text still holds the @@WhereSt placeholder, which the caller must replace with its
 * filter before the query can run.
 */
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IServices;
using RENNOTIA.Valtelix.UI.Utils;
using static RENNOTIA.Valtelix.UI.Utils.EnumManager;

namespace RENNOTIA.Valtelix.UI.Dal;

public partial class SaleQuery : BaseService
{
    /// <summary>
    /// Passes every dependency unchanged to BaseService and stores nothing of its own.
    /// GetSaleReportHybridBrowsingSql uses none of these services, so the SQL it returns is the
    /// same whatever is supplied here.
    /// </summary>
    public SaleQuery(MediatR.IMediator mediator, Microsoft.AspNetCore.Http.IHttpContextAccessor httpContextAccessor, ITalrozaService talrozaService, IGheyasService gheyasService, ITokenHelper tokenHelper, ITranslate translate, ITaxKeysanService keysunService, ITaxDirectService taxService)
        : base(mediator, httpContextAccessor, talrozaService, gheyasService, tokenHelper, translate, keysunService, taxService)
    {
    }

    #region "hybrid" browsing

    public string GetSaleReportHybridBrowsingSql(SaleLevels level)
    {
        // Except for SanadType, lines are limited to types whose v_MoadelBaFactorTypes row has
        // IsAnbar = 0. Each line's KhalesSanad is multiplied by Rz_Zarib_Arz, or by 1 when that is
        // NULL, and lands in one of five sums chosen by FT_CodeMoadel 1, 2, 10, 13 or 20; other
        // codes add only to count and quantity. For example, 500 with factor 3 adds 1500.
        // COUNT(DISTINCT FC_Code) counts a document once per group however many lines it has.
        // SanadType instead nets by FC_State: 1000 plus 20 Avarez and 70 maliyat minus a 50
        // discount gives 1040.
        return level switch
        {
            SaleLevels.SanadType => @" 
                        SELECT * FROM (SELECT 
                            Ft.Code, 
                            Ft.Name , 
                            SumPrice = Rz.Rz_SumMablagh , 
                            SumDiscount = Rz.Takhfif_Riz , 
                            SumValueAdded = Rz.ArzehAfzode,
                            SumNetPrice = Rz. KhalesSanad, 
                            DocumentCount = Rz.CountSanad,
                            SumQty
                        FROM FactorTypes Ft 
                        INNER JOIN v_MoadelBaFactorTypes Ty ON Ty.Code = Ft.CodeMoadel AND Ty.IsAnbar = 0 
                        LEFT JOIN (
                                    SELECT 
                                        FC_State, 
                                        Rz_SumMablagh = SUM(Rz_SumMablagh * ISNULL(Rz.Rz_Zarib_Arz, 1)), 
                                        ArzehAfzode = SUM((ISNULL(Rz_Avarez, 0) + ISNULL(Rz_maliyat, 0)) * ISNULL(Rz.Rz_Zarib_Arz, 1)), 
                                        Takhfif_Riz = SUM(Rz_Takhfif_Riz * ISNULL(Rz.Rz_Zarib_Arz, 1)), 
                                        countSanad = COUNT(DISTINCT FC_Code), 
                                        SumQty=Sum(RZ_Qty),
                                        KhalesSanad = SUM(Rz_SumMablagh * ISNULL(Rz.Rz_Zarib_Arz, 1)) + SUM((ISNULL(Rz_Avarez, 0) + ISNULL(Rz_maliyat, 0)) * ISNULL(Rz.Rz_Zarib_Arz, 1)) - SUM(Rz_Takhfif_Riz * ISNULL(Rz.Rz_Zarib_Arz, 1)) 
                                    FROM Full_Factor_RizFactor Rz 
                                    WHERE (1 = 1) 
                                    @@WhereSt 
                                    GROUP BY FC_State 
                                  )Rz ON Rz.FC_State = Ft.Code ) T
                ",
            SaleLevels.Kala => @" 
                        SELECT * FROM ( SELECT 
                            ProductGroupCode = Gr.Code, 
                            ProductGroupName = Gr.Name, 
                            Code = Rz.RZ_Code_kala, 
                            Ka.Name, 
                            ProductId = Shenaseh, 
                            ProductCode = Rz.RZ_Code_kala,
                            UnitName = Un.Name,  
                            UnitDecimalCount = Un.DecimalCount,
                            DocumentCount = Rz.CountSanad,
                            SumPricePurchase = Rz.KhalesSanad_Bay,
                            SumPricePreInvoice = Rz.KhalesSanad_Pishsale,
                            SumPricePurchaseRet = Rz.KhalesSanad_RetBay,
                            SumPriceSaleRet = Rz.KhalesSanad_Retsale,
                            SumPriceSale = Rz.KhalesSanad_Sale,
                            ProductBarcode = Br.BarCode, 
                            Summary = Ka.Tozihat,
                            ProductCount = ABS(Rz.ProductCount),
                            Model,
                            Made
                        FROM kala Ka 
                        LEFT JOIN (
                                    SELECT 
                                        CodeKala,
                                        BarCode = MIN(BarCode)  
                                    FROM An_BarCodeKala 
                                    GROUP BY CodeKala 
                                  )Br ON Br.CodeKala = Ka.Code 
                        LEFT JOIN (
                                    SELECT RZ_Code_kala, 
                                           countSanad = COUNT(DISTINCT FC_Code), 
                                           ProductCount = SUM(Rz_Qty * Rz_ZaribTabdil),
                                           KhalesSanad_Sale = SUM(CASE WHEN rz.FT_CodeMoadel = 1 THEN Rz.KhalesSanad * ISNULL(rz.Rz_Zarib_Arz,1) ELSE 0 END), 
                                           KhalesSanad_Bay = SUM(CASE WHEN rz.FT_CodeMoadel = 2 THEN Rz.KhalesSanad * ISNULL(rz.Rz_Zarib_Arz,1) ELSE 0 END), 
                                           KhalesSanad_Retsale = SUM(CASE WHEN rz.FT_CodeMoadel = 10 THEN Rz.KhalesSanad * ISNULL(rz.Rz_Zarib_Arz,1) ELSE 0 END), 
                                           KhalesSanad_RetBay = SUM(CASE WHEN rz.FT_CodeMoadel = 13 THEN Rz.KhalesSanad * ISNULL(rz.Rz_Zarib_Arz,1) ELSE 0 END), 
                                           KhalesSanad_Pishsale = SUM(CASE WHEN rz.FT_CodeMoadel = 20 Then Rz.KhalesSanad * ISNULL(rz.Rz_Zarib_Arz,1) ELSE 0 END) 
                                    FROM Full_Factor_RizFactor Rz 
                                    INNER JOIN v_MoadelBaFactorTypes Ty ON Ty.Code = Rz.FT_CodeMoadel AND Ty.IsAnbar = 0 
                                    WHERE(1 = 1) 
                                    @@WhereSt 
                                    GROUP BY RZ_Code_kala 
                                  )Rz ON Rz.RZ_Code_kala = Ka.code 
                        INNER JOIN Kala_Unit Un ON Un.code = Ka.Unit 
                        LEFT JOIN Kala_Grp Gr on Gr.code = Ka.ParentCode ) T
                ",
            SaleLevels.GroupKala => @" 
                        SELECT * FROM ( SELECT 
                            Code = Gr.Code, 
                            Name = Gr.Name,  
                            ProductGroupCode = Gr.Code,
                            ProductGroupName = Gr.Name,
                            DocumentCount = RZ.CountSanad,
                            SumPricePurchase = RZ.KhalesSanad_Bay,
                            SumPricePreInvoice = RZ.KhalesSanad_Pishsale,
                            SumPricePurchaseRet = RZ.KhalesSanad_RetBay,
                            SumPriceSaleRet = RZ.KhalesSanad_Retsale,
                            SumPriceSale = RZ.KhalesSanad_Sale ,
                            SumQty
                        FROM Kala_Grp Gr 
                        LEFT JOIN (
                                    SELECT 
                                        KA_Code_grp, 
                                        countSanad = COUNT(DISTINCT FC_Code), 
                                        SumQty=Sum(RZ_Qty*Rz_ZaribTabdil),
                                        KhalesSanad_Sale = SUM(CASE WHEN Rz.FT_CodeMoadel = 1 THEN Rz.KhalesSanad * ISNULL(Rz.Rz_Zarib_Arz,1) ELSE 0 END), 
                                        KhalesSanad_Bay = SUM(CASE WHEN Rz.FT_CodeMoadel = 2 THEN Rz.KhalesSanad * ISNULL(Rz.Rz_Zarib_Arz,1) ELSE 0 END), 
                                        KhalesSanad_Retsale = SUM(CASE WHEN Rz.FT_CodeMoadel = 10 THEN Rz.KhalesSanad * ISNULL(Rz.Rz_Zarib_Arz,1) ELSE 0 END), 
                                        KhalesSanad_RetBay = SUM(CASE WHEN Rz.FT_CodeMoadel = 13 THEN Rz.KhalesSanad * ISNULL(Rz.Rz_Zarib_Arz,1) ELSE 0 END), 
                                        KhalesSanad_Pishsale = SUM(CASE WHEN Rz.FT_CodeMoadel = 20 THEN Rz.KhalesSanad * ISNULL(Rz.Rz_Zarib_Arz,1) ELSE 0 END) 
                                    FROM Full_Factor_RizFactor Rz 
                                    INNER JOIN v_MoadelBaFactorTypes Ty ON Ty.Code = Rz.FT_CodeMoadel AND Ty.IsAnbar = 0 
                                    where(1 = 1) 
                                    @@WhereSt 
                                    GROUP BY KA_Code_grp 
                                  )Rz ON Rz.KA_Code_grp = Gr.Code ) T
                ",
            SaleLevels.Account => @" 
                    SELECT * FROM (
                        SELECT Th.Code
                              ,Name = Th.FullNameFamil
                              ,DocumentCount = RZ.CountSanad
                              ,SumPricePurchase = RZ.KhalesSanad_Bay
                              ,SumPricePreInvoice = RZ.KhalesSanad_Pishsale
                              ,SumPricePurchaseRet = RZ.KhalesSanad_RetBay
                              ,SumPriceSaleRet = RZ.KhalesSanad_Retsale
                              ,SumPriceSale = RZ.KhalesSanad_Sale
                              ,Summary = Th.Tozihat
                              ,CustomerGroupName = Thg.Name
                              ,NationalCode = Th.CodeMelli
                              ,SumQty  
                          FROM TarafHV Th 
                          LEFT JOIN (
                                    SELECT 
                                        FC_Code_Tarafh, 
                                        SumQty=Sum(RZ_Qty*Rz_ZaribTabdil),
                                        countSanad = COUNT(DISTINCT FC_Code), 
                                        KhalesSanad_Sale = SUM(CASE WHEN Rz.FT_CodeMoadel = 1 THEN Rz.KhalesSanad * ISNULL(Rz.Rz_Zarib_Arz,1) ELSE 0 END), 
                                        KhalesSanad_Bay = SUM(CASE WHEN Rz.FT_CodeMoadel = 2 THEN Rz.KhalesSanad * ISNULL(Rz.Rz_Zarib_Arz,1)  ELSE 0 END), 
                                        KhalesSanad_Retsale = SUM(CASE WHEN Rz.FT_CodeMoadel = 10 THEN Rz.KhalesSanad * ISNULL(Rz.Rz_Zarib_Arz,1) ELSE 0 END), 
                                        KhalesSanad_RetBay = SUM(CASE WHEN Rz.FT_CodeMoadel = 13 THEN Rz.KhalesSanad * ISNULL(Rz.Rz_Zarib_Arz,1) ELSE 0 END), 
                                        KhalesSanad_Pishsale = SUM(CASE WHEN Rz.FT_CodeMoadel = 20 THEN Rz.KhalesSanad * ISNULL(Rz.Rz_Zarib_Arz,1) ELSE 0 END) 
                                    FROM Full_Factor_RizFactor Rz 
                                    INNER JOIN v_MoadelBaFactorTypes Ty ON Ty.Code = Rz.FT_CodeMoadel AND Ty.IsAnbar = 0 
                                    WHERE(1 = 1) 
                                    @@WhereSt 
                                    GROUP BY FC_Code_Tarafh 
                                  )Rz ON Rz.FC_Code_Tarafh = Th.Code 
                          LEFT JOIN Th_TarafHGroups Thg ON Thg.Code = Th.CodeGrp
                        ) T
                ",
            SaleLevels.BazarYab => @" 
                        SELECT * FROM (SELECT 
                            VS.Code, 
                            Name = FullNameFamil, 
                            DocumentCount = RZ.CountSanad,
                            SumPricePurchase = RZ.KhalesSanad_Bay,
                            SumPricePreInvoice = RZ.KhalesSanad_Pishsale,
                            SumPricePurchaseRet = RZ.KhalesSanad_RetBay,
                            SumPriceSaleRet = RZ.KhalesSanad_Retsale,
                            SumPriceSale = RZ.KhalesSanad_Sale, 
                            Rz.Mablagh_bazaryab ,
                            SumQty
                        FROM (
                                SELECT 
                                    Th.* 
                                FROM TarafHV Th
                                INNER JOIN (SELECT DISTINCT BazarYab FROM Factor WHERE BazarYab IS NOT NULL) T ON T.BazarYab = TH.Code) VS 
                                LEFT JOIN (
                                            SELECT 
                                                FC_BazarYab, 
                                                SumQty=Sum(RZ_Qty*Rz_ZaribTabdil),
                                                countSanad = COUNT(DISTINCT FC_Code), 
                                                KhalesSanad_Sale = SUM(CASE WHEN rz.FT_CodeMoadel = 1 THEN Rz.KhalesSanad * ISNULL(rz.Rz_Zarib_Arz,1) ELSE 0 END ), 
                                                KhalesSanad_Bay = SUM(CASE WHEN rz.FT_CodeMoadel = 2 THEN Rz.KhalesSanad * ISNULL(rz.Rz_Zarib_Arz,1)  ELSE 0 END ), 
                                                KhalesSanad_Retsale = SUM(CASE WHEN rz.FT_CodeMoadel = 10 THEN Rz.KhalesSanad * ISNULL(rz.Rz_Zarib_Arz,1) ELSE 0 END), 
                                                KhalesSanad_RetBay = SUM(CASE WHEN rz.FT_CodeMoadel = 13 THEN Rz.KhalesSanad * ISNULL(rz.Rz_Zarib_Arz,1)  ELSE 0 END), 
                                                KhalesSanad_Pishsale = SUM(CASE WHEN rz.FT_CodeMoadel = 20 THEN Rz.KhalesSanad * ISNULL(rz.Rz_Zarib_Arz,1) ELSE 0 END), 
                                                Mablagh_bazaryab = SUM(FC_MablagBazarYab) 
                                            FROM Full_Factor_RizFactor Rz 
                                            INNER JOIN v_MoadelBaFactorTypes Ty ON ty.Code = Rz.FT_CodeMoadel AND ty.IsAnbar = 0 
                                            WHERE(1 = 1) 
                                            @@WhereSt 
                                            GROUP BY FC_BazarYab 
                                          )RZ ON RZ.FC_BazarYab = VS.Code ) T
                ",
            SaleLevels.Anbar => @" 
                        SELECT * FROM (SELECT 
                            An.Code, 
                            An.Name , 
                            DocumentCount = Rz.CountSanad,
                            SumPricePurchase = Rz.KhalesSanad_Bay,
                            SumPricePreInvoice = Rz.KhalesSanad_Pishsale,
                            SumPricePurchaseRet = Rz.KhalesSanad_RetBay,
                            SumPriceSaleRet = Rz.KhalesSanad_Retsale,
                            SumPriceSale = Rz.KhalesSanad_Sale ,
                            Summary =Tozih,
                            SumQty
                        FROM Anbar An 
                        LEFT JOIN (
                                    SELECT 
                                        RZ_Code_Anbar, 
                                        SumQty=Sum(RZ_Qty*Rz_ZaribTabdil),
                                        countSanad = COUNT(DISTINCT FC_Code), 
                                        KhalesSanad_Sale = SUM(CASE WHEN Rz.FT_CodeMoadel = 1 THEN Rz.KhalesSanad * ISNULL(Rz.Rz_Zarib_Arz,1) ELSE 0 END), 
                                        KhalesSanad_Bay = SUM(CASE WHEN Rz.FT_CodeMoadel = 2 THEN Rz.KhalesSanad * ISNULL(Rz.Rz_Zarib_Arz,1)  ELSE 0 END), 
                                        KhalesSanad_Retsale = SUM(CASE WHEN Rz.FT_CodeMoadel = 10 THEN Rz.KhalesSanad * ISNULL(Rz.Rz_Zarib_Arz,1) ELSE 0 END), 
                                        KhalesSanad_RetBay = SUM(CASE WHEN Rz.FT_CodeMoadel = 13 THEN Rz.KhalesSanad * ISNULL(Rz.Rz_Zarib_Arz,1)  ELSE 0 END), 
                                        KhalesSanad_Pishsale = SUM(CASE WHEN Rz.FT_CodeMoadel = 20 THEN Rz.KhalesSanad * ISNULL(Rz.Rz_Zarib_Arz,1)  ELSE 0 END) 
                                    FROM Full_Factor_RizFactor Rz 
                                    INNER JOIN v_MoadelBaFactorTypes Ty ON Ty.Code = Rz.FT_CodeMoadel AND Ty.IsAnbar = 0 
                                    WHERE(1 = 1) 
                                    @@WhereSt 
                                    GROUP BY RZ_Code_Anbar 
                                  )Rz ON Rz.RZ_Code_Anbar = An.Code) T
                ",
            SaleLevels.Year => @" 
                        SELECT * FROM (SELECT 
                            Mo.Code, 
                            Mo.Name , 
                            DocumentCount = Rz.CountSanad,
                            SumPricePurchase = Rz.KhalesSanad_Bay,
                            SumPricePreInvoice = Rz.KhalesSanad_Pishsale,
                            SumPricePurchaseRet = Rz.KhalesSanad_RetBay,
                            SumPriceSaleRet = Rz.KhalesSanad_Retsale,
                            SumPriceSale = Rz.KhalesSanad_Sale ,
                            SumQty
                        FROM v_Gn_Month Mo 
                        LEFT JOIN (
                                    SELECT 
                                        Salmah = SUBSTRING(FC_DateF,6,2), 
                                        countSanad = COUNT(DISTINCT FC_Code), 
                                        SumQty=Sum(RZ_Qty*Rz_ZaribTabdil),
                                        KhalesSanad_Sale = SUM(CASE WHEN Rz.FT_CodeMoadel = 1 THEN Rz.KhalesSanad * ISNULL(Rz.Rz_Zarib_Arz,1) ELSE 0 END), 
                                        KhalesSanad_Bay = SUM(CASE WHEN Rz.FT_CodeMoadel = 2 THEN Rz.KhalesSanad * ISNULL(Rz.Rz_Zarib_Arz,1)  ELSE 0 END), 
                                        KhalesSanad_Retsale = SUM(CASE WHEN Rz.FT_CodeMoadel = 10 THEN Rz.KhalesSanad * ISNULL(Rz.Rz_Zarib_Arz,1) ELSE 0 END), 
                                        KhalesSanad_RetBay = SUM(CASE WHEN Rz.FT_CodeMoadel = 13 THEN Rz.KhalesSanad * ISNULL(Rz.Rz_Zarib_Arz,1)  ELSE 0 END), 
                                        KhalesSanad_Pishsale = SUM(CASE WHEN Rz.FT_CodeMoadel = 20 THEN Rz.KhalesSanad * ISNULL(Rz.Rz_Zarib_Arz,1) ELSE 0 END) 
                                    FROM Full_Factor_RizFactor Rz 
                                    INNER JOIN v_MoadelBaFactorTypes Ty ON Ty.Code = Rz.FT_CodeMoadel AND Ty.IsAnbar = 0 
                                    WHERE(1 = 1) 
                                    @@WhereSt 
                                    GROUP BY SUBSTRING(FC_DateF,6,2) 
                                  )Rz ON Rz.Salmah = Mo.Code ) T
                ",
            SaleLevels.Account2 => @" 
                        SELECT * FROM (SELECT 
                            Th.Code, 
                            Name = Th.FullNameFamil, 
                            DocumentCount = Rz.CountSanad,
                            SumPricePurchase = Rz.KhalesSanad_Bay,
                            SumPricePreInvoice = Rz.KhalesSanad_Pishsale,
                            SumPricePurchaseRet = Rz.KhalesSanad_RetBay,
                            SumPriceSaleRet = Rz.KhalesSanad_Retsale,
                            SumPriceSale = Rz.KhalesSanad_Sale ,
                            NationalCode = Th.CodeMelli,
                            CustomerGroupCode = Th.CodeGrp,
                            CustomerGroupName = Gr.Name,
                            SumQty
                        FROM TarafHV Th 
                        LEFT JOIN Th_TarafHGroups Gr ON Gr.Code = Th.CodeGrp
                        LEFT JOIN (
                                    SELECT 
                                        FC_Code_Tarafh2, 
                                        CountSanad= COUNT(DISTINCT FC_Code), 
                                        SumQty=Sum(RZ_Qty*Rz_ZaribTabdil),
                                        KhalesSanad_Sale= SUM(CASE WHEN Rz.FT_CodeMoadel = 1 THEN Rz.KhalesSanad * ISNULL(Rz.Rz_Zarib_Arz,1) ELSE 0 END ), 
                                        KhalesSanad_Bay = SUM(CASE WHEN Rz.FT_CodeMoadel = 2 THEN Rz.KhalesSanad * ISNULL(Rz.Rz_Zarib_Arz,1) ELSE 0 END ), 
                                        KhalesSanad_Retsale = SUM(CASE WHEN Rz.FT_CodeMoadel = 10 THEN Rz.KhalesSanad * ISNULL(Rz.Rz_Zarib_Arz,1) ELSE 0 END ), 
                                        KhalesSanad_RetBay = SUM(CASE WHEN Rz.FT_CodeMoadel = 13 THEN Rz.KhalesSanad * ISNULL(Rz.Rz_Zarib_Arz,1) ELSE 0 END ), 
                                        KhalesSanad_Pishsale = SUM(CASE WHEN Rz.FT_CodeMoadel = 20 THEN Rz.KhalesSanad * ISNULL(Rz.Rz_Zarib_Arz,1) ELSE 0 END ) 
                                    FROM Full_Factor_RizFactor Rz 
                                    INNER JOIN v_MoadelBaFactorTypes Ty ON Ty.Code = Rz.FT_CodeMoadel AND Ty.IsAnbar = 0 
                                    WHERE(1 = 1) 
                                    @@WhereSt 
                                    GROUP BY FC_Code_Tarafh2 
                                  )Rz ON Rz.FC_Code_Tarafh2 = Th.Code) T
                ",
            SaleLevels.SaleCenter => @" 
                        SELECT * FROM (SELECT 
                            Mo.Code, 
                            Mo.Name,
                            DocumentCount = Rz.CountSanad,
                            SumPricePurchase = Rz.KhalesSanad_Bay,
                            SumPricePreInvoice = Rz.KhalesSanad_Pishsale,
                            SumPricePurchaseRet = Rz.KhalesSanad_RetBay,
                            SumPriceSaleRet = Rz.KhalesSanad_Retsale,
                            SumPriceSale = Rz.KhalesSanad_Sale ,
                            SumQty
                        FROM SL_Centers Mo
                        LEFT JOIN (
                                    SELECT 
                                        Fc_Code_SL_Centers, 
                                        SumQty=Sum(RZ_Qty*Rz_ZaribTabdil),
                                        CountSanad = COUNT(DISTINCT FC_Code), 
                                        KhalesSanad_Sale= SUM(CASE WHEN Rz.FT_CodeMoadel = 1 THEN Rz.KhalesSanad * ISNULL(Rz.Rz_Zarib_Arz,1) ELSE 0 END), 
                                        KhalesSanad_Bay = SUM(CASE WHEN Rz.FT_CodeMoadel = 2 THEN Rz.KhalesSanad * ISNULL(Rz.Rz_Zarib_Arz,1) ELSE 0 END),
                                        KhalesSanad_Retsale = SUM(CASE WHEN Rz.FT_CodeMoadel = 10 THEN Rz.KhalesSanad * ISNULL(Rz.Rz_Zarib_Arz,1) ELSE 0 END),
                                        KhalesSanad_RetBay = SUM(CASE WHEN Rz.FT_CodeMoadel = 13 THEN Rz.KhalesSanad * ISNULL(Rz.Rz_Zarib_Arz,1) ELSE 0 END),
                                        KhalesSanad_Pishsale = SUM(CASE WHEN Rz.FT_CodeMoadel = 20 THEN Rz.KhalesSanad * ISNULL(Rz.Rz_Zarib_Arz,1) ELSE 0 END)
                                    FROM Full_Factor_RizFactor Rz 
                                    INNER JOIN v_MoadelBaFactorTypes Ty ON Ty.Code = Rz.FT_CodeMoadel AND Ty.IsAnbar = 0 
                                    WHERE(1 = 1) 
                                    @@WhereSt 
                                    GROUP BY Fc_Code_SL_Centers 
                                  )Rz ON Rz.Fc_Code_SL_Centers = Mo.Code ) T
                ",
            SaleLevels.Part => @" 
		                SELECT * FROM (SELECT 
			                ProductGroupCode = Gr.Code, 
                            ProductGroupName = Gr.Name, 
                            Code = Pr.Code, 
                            Pr.Name, 
                            ProductId = Rz.Ka_Shenaseh + ISNULL('-' + CAST(Pr.Code as varchar), ''), 
                            UnitName = Un.Name,
                            UnitDecimalCount = Un.DecimalCount,
                            DocumentCount = Rz.CountSanad,
                            SumPricePurchase = Rz.KhalesSanad_Bay,
                            SumPricePreInvoice = Rz.KhalesSanad_Pishsale,
                            SumPricePurchaseRet = Rz.KhalesSanad_RetBay,
                            SumPriceSaleRet = Rz.KhalesSanad_Retsale,
                            SumPriceSale = Rz.KhalesSanad_Sale,
                            ProductBarcode = Pr.BarcodePart,
			                ProductCode = Rz.RZ_Code_kala,
                            ProductCount = ABS(ProductCount)
                        FROM An_PartProperty Pr 
                        LEFT JOIN (
			                                SELECT 
				                                Ka_Shenaseh,
				                                KA_Code_grp,
				                                KA_Unit,
				                                RZ_Code_kala, 
				                                Rz_CodePartProperty,
                                                countSanad = COUNT(DISTINCT FC_Code), 
                                                ProductCount = SUM(Rz_Qty * Rz_ZaribTabdil),
                                                KhalesSanad_Sale = SUM(CASE WHEN rz.FT_CodeMoadel = 1 THEN Rz.KhalesSanad * ISNULL(rz.Rz_Zarib_Arz,1) ELSE 0 END), 
                                                KhalesSanad_Bay = SUM(CASE WHEN rz.FT_CodeMoadel = 2 THEN Rz.KhalesSanad * ISNULL(rz.Rz_Zarib_Arz,1) ELSE 0 END), 
                                                KhalesSanad_Retsale = SUM(CASE WHEN rz.FT_CodeMoadel = 10 THEN Rz.KhalesSanad * ISNULL(rz.Rz_Zarib_Arz,1) ELSE 0 END), 
                                                KhalesSanad_RetBay = SUM(CASE WHEN rz.FT_CodeMoadel = 13 THEN Rz.KhalesSanad * ISNULL(rz.Rz_Zarib_Arz,1) ELSE 0 END), 
                                                KhalesSanad_Pishsale = SUM(CASE WHEN rz.FT_CodeMoadel = 20 Then Rz.KhalesSanad * ISNULL(rz.Rz_Zarib_Arz,1) ELSE 0 END) 
                                            FROM Full_Factor_RizFactor Rz 
                                            INNER JOIN v_MoadelBaFactorTypes Ty ON Ty.Code = Rz.FT_CodeMoadel AND Ty.IsAnbar = 0 
                                            WHERE(1 = 1) 
                                            @@WhereSt 
                                            GROUP BY Rz_CodePartProperty,Ka_Shenaseh,KA_Code_grp,KA_Unit,RZ_Code_kala  
                                          )Rz ON Rz.Rz_CodePartProperty = Pr.Code 
                        INNER JOIN Kala_Unit Un ON Un.Code = Rz.KA_Unit 
                        LEFT JOIN Kala_Grp Gr on Gr.code = Rz.KA_Code_grp ) T
                ",
            _ => string.Empty
        };
    }

    #endregion
}
