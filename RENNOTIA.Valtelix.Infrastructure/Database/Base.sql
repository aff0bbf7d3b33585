-- Base.sql: the base factor's own table (Gn_FactorTaxInfo), routines and views - writing a document's header and lines (Sp_An_InsertSanad_New,
-- Sp_An_InsertRizSanad), its numbering (Fn_An_GetNewId), a product's running stock (FN_AN_GetKalaMandehTable) and the document views.

-- The extra fields a document sends to the tax office, keyed by document serial and fiscal year (removed with the document).
CREATE TABLE Gn_FactorTaxInfo (
   FCCode BIGINT NOT NULL,
   SalMali SMALLINT NOT NULL,
   Tins NVARCHAR(50) NULL,
   Ft SMALLINT NULL,
   Tob TINYINT NULL,
   Tinb NVARCHAR(50) NULL,
   Bpn NVARCHAR(50) NULL,
   Scln NVARCHAR(50) NULL,
   Scc NVARCHAR(50) NULL,
   Crn NVARCHAR(50) NULL,
   Billid NVARCHAR(50) NULL,
   Sbc NVARCHAR(50) NULL,
   Bbc NVARCHAR(50) NULL,
   Cdcn NVARCHAR(50) NULL,
   Cdcd NVARCHAR(50) NULL,
   PRIMARY KEY (SalMali, FCCode)
)
GO
-- The next document number of a document type in a fiscal year (each type has its own run of numbers).
CREATE FUNCTION Fn_An_GetNewId (@DocumentTypeCode INT, @SalMali SMALLINT)
RETURNS BIGINT
AS
BEGIN
   DECLARE @Max BIGINT
   SELECT @Max = MAX(Id) FROM Factor WHERE SalMali = @SalMali AND State = @DocumentTypeCode
   RETURN ISNULL(@Max, 0) + 1
END
GO
-- Writes a document header. A serial (@Code) of 0 or less takes the fiscal year's next serial, a number (@Id) of 0 or less
-- the type's next number; the serial written is handed back in @Code.
CREATE PROCEDURE Sp_An_InsertSanad_New
   @Code BIGINT OUTPUT,
   @Code_Tarafh BIGINT,
   @DateM DATETIME,
   @Id BIGINT,
   @Date_EditM DATETIME,
   @StateSanad BIT,
   @State INT,
   @Bazaryab BIGINT,
   @Takhfif DECIMAL(28, 6),
   @Tozihat NVARCHAR(MAX),
   @CodeHsSanad BIGINT,
   @Gatee BIT,
   @UserNameInsert NVARCHAR(200),
   @InsertTime VARCHAR(8),
   @EditTime VARCHAR(8),
   @SaveCase NVARCHAR(100),
   @CodeUserUpdate INT,
   @AddressTahvilKala NVARCHAR(500),
   @Date_RegM DATETIME,
   @CodeUserInsert INT,
   @SalMali SMALLINT,
   @CodeAnbarMoghabel BIGINT,
   @CustomerDesc NVARCHAR(200),
   @CodeShobeh BIGINT,
   @Code_Tarafh2 BIGINT,
   @Code_Sl_Centers SMALLINT,
   @CodePosSystem BIGINT,
   @CodeNoePardakht BIGINT,
   @EtcTel NVARCHAR(50),
   @TaxId NVARCHAR(100),
   @SaleSystemCode INT,
   @IrTaxId NVARCHAR(100),
   @CodeAtf NVARCHAR(100),
   @OrderingChannelCode SMALLINT,
   @SaleModelCode SMALLINT,
   @RegistrationSystem NVARCHAR(100),
   @RoundAmount DECIMAL(28, 6),
   @RoundAmountBase DECIMAL(28, 6)
AS
BEGIN
   IF ISNULL(@Code, 0) <= 0
      SELECT @Code = ISNULL(MAX(Code), 0) + 1 FROM Factor WHERE SalMali = @SalMali
   IF ISNULL(@Id, 0) <= 0
      SET @Id = dbo.Fn_An_GetNewId(@State, @SalMali)

   INSERT INTO Factor (Code, SalMali, Id, CodeUser, CodeAtf, State, Code_Tarafh, Code_Tarafh2, CustomerDesc, EtcTel, Tozihat,
                       DateM, DateF, InsertTime, Date_RegM, Code_Sl_Centers, Bazaryab, CodePosSystem, CodeAnbarMoghabel,
                       CodeHsSanad, Gatee, RegistrationSystem, SaleSystemCode, IsEbtal, CodeNoePardakht, AddressTahvilKala,
                       CodeUserInsert, TaxId, IrTaxId, RoundAmount, RoundAmountBase, OrderingChannelCode, SaleModelCode,
                       Takhfif, UserNameInsert, CodeShobeh, SaveCase, StateSanad, Date_EditM, Date_Edit, EditTime, CodeUserUpdate)
   VALUES (@Code, @SalMali, @Id, @Id, @CodeAtf, @State, @Code_Tarafh, @Code_Tarafh2, @CustomerDesc, @EtcTel, @Tozihat,
           @DateM, dbo.Fn_Gn_GetDate10(@DateM), @InsertTime, ISNULL(@Date_RegM, GETDATE()), @Code_Sl_Centers, @Bazaryab, @CodePosSystem, @CodeAnbarMoghabel,
           @CodeHsSanad, ISNULL(@Gatee, 0), @RegistrationSystem, @SaleSystemCode, 0, @CodeNoePardakht, @AddressTahvilKala,
           @CodeUserInsert, @TaxId, @IrTaxId, @RoundAmount, @RoundAmountBase, @OrderingChannelCode, @SaleModelCode,
           @Takhfif, @UserNameInsert, @CodeShobeh, @SaveCase, @StateSanad, @Date_EditM, dbo.Fn_Gn_GetDate10(@Date_EditM), @EditTime, @CodeUserUpdate)
END
GO
-- Writes a document line and returns its code (its unit price, fi, is worked out by the table). What is left of it (QtyReMain)
-- starts at its whole quantity, and the line it was made from (@CodeRizMabna) has this line's quantity taken off what is left.
-- Its unit ratio (ZaribTabdil) is the rate given.
CREATE PROCEDURE Sp_An_InsertRizSanad
   @Factor_No BIGINT,
   @Code_Anbar BIGINT,
   @Code_kala BIGINT,
   @Code_Unit BIGINT,
   @Qty DECIMAL(28, 6),
   @UnitRate DECIMAL(28, 6),
   @SumMablagh DECIMAL(28, 6),
   @fi DECIMAL(28, 6),
   @Tozihat NVARCHAR(MAX),
   @Active_No NVARCHAR(100),
   @Active_Date NVARCHAR(10),
   @Code_Hs_SanadAn BIGINT,
   @Takhfif_Riz DECIMAL(28, 6),
   @MablaghMaliyat DECIMAL(28, 6),
   @MablaghAvarez DECIMAL(28, 6),
   @GeymatTamamShodeh DECIMAL(28, 6),
   @SalMali SMALLINT,
   @CodeRizMabna INT,
   @CodeRizIn INT,
   @SerialNo NVARCHAR(100),
   @CodeArz BIGINT,
   @Zarib_Arz DECIMAL(28, 6),
   @SummeryRiz01 NVARCHAR(MAX),
   @Extra1 NVARCHAR(100),
   @Extra2 NVARCHAR(100),
   @Extra3 NVARCHAR(100),
   @Extra4 NVARCHAR(100),
   @Extra5 NVARCHAR(100),
   @Extra6 NVARCHAR(100),
   @Extra7 NVARCHAR(100),
   @Extra8 NVARCHAR(100),
   @Extra9 NVARCHAR(100),
   @CodePartProperty BIGINT,
   @ExpireDate NVARCHAR(10),
   @Weight DECIMAL(28, 6),
   @Volume DECIMAL(28, 6),
   @Radif INT
AS
BEGIN
   INSERT INTO RizFactor (Factor_No, SalMali, Code_kala, CodePartProperty, Code_Unit, Code_Anbar, Qty, UnitRate, SerialNo, ExpireDate,
                          SumMablagh, MablaghMaliyat, MablaghAvarez, Takhfif_Riz, CodeArz, Zarib_Arz, CodeRizMabna, CanBeMabna,
                          GeymatTamamShodeh, Code_Hs_SanadAn, Radif, Tozihat, Active_No, Active_Date, Weight, Volume, QtyReMain,
                          SummeryRiz01, CodeRizIn, ZaribTabdil)
   VALUES (@Factor_No, @SalMali, @Code_kala, @CodePartProperty, @Code_Unit, @Code_Anbar, @Qty, ISNULL(@UnitRate, 1), @SerialNo, @ExpireDate,
           @SumMablagh, @MablaghMaliyat, @MablaghAvarez, @Takhfif_Riz, @CodeArz, ISNULL(@Zarib_Arz, 1), @CodeRizMabna, 1,
           @GeymatTamamShodeh, @Code_Hs_SanadAn, @Radif, @Tozihat, @Active_No, @Active_Date, @Weight, @Volume, ABS(ISNULL(@Qty, 0)),
           @SummeryRiz01, @CodeRizIn, ISNULL(@UnitRate, 1))
   DECLARE @Code INT = SCOPE_IDENTITY()

   IF @CodeRizMabna IS NOT NULL
      UPDATE RizFactor
         SET QtyReMain = ABS(ISNULL(Qty, 0)) - ISNULL((SELECT SUM(ABS(ISNULL(R.Qty, 0))) FROM RizFactor R WHERE R.CodeRizMabna = @CodeRizMabna), 0)
       WHERE Code = @CodeRizMabna

   RETURN @Code
END
GO
-- A product's (and variant's, and serial's) stock in a store through the fiscal year: one row a stock-moving line dated on or after
-- @MinDate, with the balance (mandeh, in the main unit) after it, counted from the year's first line in date, time and line order.
-- @Mode is sent as 1.
CREATE FUNCTION FN_AN_GetKalaMandehTable (@SalMali SMALLINT, @CodeAnbar BIGINT, @CodeKala BIGINT, @MinDate DATETIME, @Mode INT,
                                          @CodePartProperty BIGINT, @SerialNo NVARCHAR(100))
RETURNS TABLE
AS
RETURN
SELECT
   SanadDate = F.DateM,
   SanadTime = F.InsertTime,
   CodeRiz = R.Code,
   Qty = ABS(ISNULL(R.Qty, 0)) * ISNULL(R.UnitRate, 1) * T.NoeeGardesh,
   mandeh = (SELECT SUM(ABS(ISNULL(R2.Qty, 0)) * ISNULL(R2.UnitRate, 1) * T2.NoeeGardesh)
               FROM RizFactor R2
              INNER JOIN Factor F2 ON F2.Code = R2.Factor_No AND F2.SalMali = R2.SalMali
              INNER JOIN FactorTypes T2 ON T2.Code = F2.State
              WHERE R2.SalMali = @SalMali AND R2.Code_Anbar = @CodeAnbar AND R2.Code_kala = @CodeKala
                AND T2.StateMojodi = 1 AND ISNULL(F2.IsEbtal, 0) = 0
                AND (@CodePartProperty IS NULL OR R2.CodePartProperty = @CodePartProperty)
                AND (@SerialNo IS NULL OR R2.SerialNo = @SerialNo)
                AND (F2.DateM < F.DateM
                     OR (F2.DateM = F.DateM AND ISNULL(F2.InsertTime, '') < ISNULL(F.InsertTime, ''))
                     OR (F2.DateM = F.DateM AND ISNULL(F2.InsertTime, '') = ISNULL(F.InsertTime, '') AND R2.Code <= R.Code)))
FROM RizFactor R
INNER JOIN Factor F ON F.Code = R.Factor_No AND F.SalMali = R.SalMali
INNER JOIN FactorTypes T ON T.Code = F.State
WHERE R.SalMali = @SalMali AND R.Code_Anbar = @CodeAnbar AND R.Code_kala = @CodeKala
  AND T.StateMojodi = 1 AND ISNULL(F.IsEbtal, 0) = 0
  AND (@CodePartProperty IS NULL OR R.CodePartProperty = @CodePartProperty)
  AND (@SerialNo IS NULL OR R.SerialNo = @SerialNo)
  AND CAST(F.DateM AS DATE) >= CAST(@MinDate AS DATE)
GO
-- Document lines with their header's date, time and cancel mark, their type's stock flag and their product's service mark; QtyMain
-- is the signed quantity in the product's main unit (inputs add, outputs take away).
CREATE VIEW V_AN_RizSanad1
AS
SELECT
   Code = R.Code,
   Factor_No = R.Factor_No,
   SalMali = R.SalMali,
   Code_Kala = R.Code_kala,
   CodePartProperty = R.CodePartProperty,
   Code_Anbar = R.Code_Anbar,
   Code_Unit = R.Code_Unit,
   Qty = R.Qty,
   QtyMain = ABS(ISNULL(R.Qty, 0)) * ISNULL(R.UnitRate, 1) * T.NoeeGardesh,
   SerialNo = R.SerialNo,
   ExpireDate = R.ExpireDate,
   DateM = F.DateM,
   InsertTime = F.InsertTime,
   IsEbtal = F.IsEbtal,
   State = F.State,
   StateMojodi = T.StateMojodi,
   CodeMoadel = T.CodeMoadel,
   IsServices = K.Isservices
FROM RizFactor R
INNER JOIN Factor F ON F.Code = R.Factor_No AND F.SalMali = R.SalMali
INNER JOIN FactorTypes T ON T.Code = F.State
LEFT JOIN Kala K ON K.Code = R.Code_kala
GO
-- Document headers under the prefixed names the invoice and production lists read, with their type and correspondent, and their
-- lines' sums: KhalesSanad is the net (sum less discounts plus tax and toll). No header-level tax is written: the lines carry it.
CREATE VIEW V_An_Sanad
AS
SELECT
   Fc_Code = F.Code,
   Fc_SalMali = F.SalMali,
   Fc_Id = F.Id,
   Fc_State = F.State,
   Fc_DateM = F.DateM,
   Fc_DateF = F.DateF,
   Fc_InsertTime = F.InsertTime,
   FC_Code_Tarafh = F.Code_Tarafh,
   Fc_BazarYab = F.Bazaryab,
   Fc_Gatee = F.Gatee,
   Fc_IsEbtal = ISNULL(F.IsEbtal, 0),
   Fc_Tozihat = F.Tozihat,
   Fc_CodeHsSanad = F.CodeHsSanad,
   Fc_CodeUserInsert = F.CodeUserInsert,
   Fc_Takhfif = F.Takhfif,
   Fc_MablaghMaliat = CAST(NULL AS DECIMAL(28, 6)),
   Fc_MablaghAvarez = CAST(NULL AS DECIMAL(28, 6)),
   FT_Name = T.Name,
   FT_CodeMoadel = T.CodeMoadel,
   TH_FullNameFamil = LTRIM(RTRIM(ISNULL(Th.Name, N'') + N' ' + ISNULL(Th.Famil, N''))),
   TH_CodeGrp = Th.CodeGrp,
   TaxReferenceNumber = F.TaxReferenceNumber,
   TaxId = F.TaxId,
   CodeTaxType = F.CodeTaxType,
   CodeTaxTmpl = F.CodeTaxTmpl,
   TaxPayersIsControled = F.TaxPayersIsControled,
   Rz_Takhfif = (SELECT SUM(ISNULL(R.Takhfif_Riz, 0)) FROM RizFactor R WHERE R.Factor_No = F.Code AND R.SalMali = F.SalMali),
   Rz_MablaghMaliyat = (SELECT SUM(ISNULL(R.MablaghMaliyat, 0)) FROM RizFactor R WHERE R.Factor_No = F.Code AND R.SalMali = F.SalMali),
   Rz_MablaghAvarez = (SELECT SUM(ISNULL(R.MablaghAvarez, 0)) FROM RizFactor R WHERE R.Factor_No = F.Code AND R.SalMali = F.SalMali),
   KhalesSanad = (SELECT SUM(ISNULL(R.SumMablagh, 0) - ISNULL(R.Takhfif_Riz, 0) + ISNULL(R.MablaghMaliyat, 0) + ISNULL(R.MablaghAvarez, 0))
                    FROM RizFactor R WHERE R.Factor_No = F.Code AND R.SalMali = F.SalMali)
FROM Factor F
INNER JOIN FactorTypes T ON T.Code = F.State
LEFT JOIN TarafH Th ON Th.Code = F.Code_Tarafh
GO
