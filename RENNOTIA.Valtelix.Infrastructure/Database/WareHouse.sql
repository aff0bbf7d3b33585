-- WareHouse.sql: the WareHouse module's objects that the issue-22 routes read and write - products, units, stores, the phone book,
-- document types and documents (Factor, RizFactor) with the views over them that the inventory, tax and menu queries read.

CREATE TABLE Kala_Grp (
   Code BIGINT NOT NULL PRIMARY KEY,
   Name NVARCHAR(200) NOT NULL,
   ParentCode BIGINT NULL,
   Id NVARCHAR(50) NULL,
   IsServices BIT NULL,
   -- The name shown in lists; the stand-in has no trigger to write the parents' names before it.
   FullNamePath AS (Name)
)
GO
CREATE TABLE Kala_Unit (
   Code BIGINT NOT NULL PRIMARY KEY,
   Name NVARCHAR(100) NOT NULL,
   DecimalCount INT NULL,
   Tozihat NVARCHAR(400) NULL,
   TaxEquivalent INT NULL
)
GO
CREATE TABLE Kala (
   Code BIGINT NOT NULL PRIMARY KEY,
   Shenaseh NVARCHAR(50) NOT NULL,
   Name NVARCHAR(300) NOT NULL,
   ParentCode BIGINT NULL,
   Unit BIGINT NULL,
   Isservices BIT NULL,
   State_Serialkala VARCHAR(10) NULL,
   Made NVARCHAR(200) NULL,
   BuyPrice DECIMAL(28, 6) NULL,
   SalePrice DECIMAL(28, 6) NULL,
   BarcodeType INT NULL,
   TaxInPrice BIT NULL,
   CanReturn BIT NULL,
   PicThumb VARBINARY(MAX) NULL,
   TechnicalCode NVARCHAR(100) NULL,
   TaxId NVARCHAR(100) NULL,
   FinanceDepartmentGroup INT NULL,
   TaxType INT NULL,
   IsInEShop BIT NULL,
   Model NVARCHAR(200) NULL,
   Shelf NVARCHAR(100) NULL,
   Sefaresh_Max DECIMAL(28, 6) NULL,
   OrderCountDefault DECIMAL(28, 6) NULL,
   OrderCountAlarm DECIMAL(28, 6) NULL,
   Tozihat NVARCHAR(MAX) NULL,
   CanSale BIT NULL,
   Weight DECIMAL(28, 6) NULL,
   Volume DECIMAL(28, 6) NULL,
   Nature INT NULL,
   CodeMoein BIGINT NULL,
   CodeTafsili BIGINT NULL,
   CodeMHazineh BIGINT NULL,
   CodeProject BIGINT NULL,
   PurchaseCodeMoein BIGINT NULL,
   PurchaseCodeTafsili BIGINT NULL,
   PurchaseCodeMHazineh BIGINT NULL,
   PurchaseCodeProject BIGINT NULL,
   PropertyName1 NVARCHAR(100) NULL,
   PropertyName2 NVARCHAR(100) NULL,
   PropertyName3 NVARCHAR(100) NULL,
   PropertyName4 NVARCHAR(100) NULL,
   PropertyName5 NVARCHAR(100) NULL,
   IsServiceCharge BIT NULL,
   IsShippingCost BIT NULL
)
GO
CREATE TABLE LinkKala_Unit (
   CodeKala BIGINT NOT NULL,
   CodeUnit BIGINT NOT NULL,
   PRIMARY KEY (CodeKala, CodeUnit)
)
GO
CREATE TABLE AN_SecondaryKalaUnits (
   CodeKala BIGINT NOT NULL,
   CodeUnit BIGINT NOT NULL,
   ZaribTabdil DECIMAL(28, 6) NULL,
   Weight DECIMAL(28, 6) NULL,
   Volume DECIMAL(28, 6) NULL,
   IsVariableRate BIT NULL,
   IsDefault BIT NULL,
   Zarib_User DECIMAL(28, 6) NULL,
   PRIMARY KEY (CodeKala, CodeUnit)
)
GO
CREATE TABLE An_PartProperty (
   Code BIGINT NOT NULL PRIMARY KEY,
   CodeKala BIGINT NOT NULL,
   Name NVARCHAR(300) NULL,
   BarcodePart NVARCHAR(100) NULL,
   -- The variant's own goods id at the tax office (the product's TaxId stands for it when empty).
   TaxNum NVARCHAR(100) NULL,
   Value1 NVARCHAR(100) NULL,
   Value2 NVARCHAR(100) NULL,
   Value3 NVARCHAR(100) NULL,
   Value4 NVARCHAR(100) NULL,
   Value5 NVARCHAR(100) NULL,
   ColorValue1 NVARCHAR(50) NULL,
   ColorValue2 NVARCHAR(50) NULL,
   ColorValue3 NVARCHAR(50) NULL,
   ColorValue4 NVARCHAR(50) NULL,
   ColorValue5 NVARCHAR(50) NULL,
   OrderCountAlarm DECIMAL(28, 6) NULL,
   OrderCountDefault DECIMAL(28, 6) NULL,
   BuyPrice DECIMAL(28, 6) NULL,
   Shelf NVARCHAR(100) NULL,
   SalePrice DECIMAL(28, 6) NULL
)
GO
CREATE TABLE Anbar (
   Code BIGINT NOT NULL PRIMARY KEY,
   Name NVARCHAR(200) NOT NULL,
   Tozih NVARCHAR(MAX) NULL,
   AnbarType INT NULL,
   codetafsil BIGINT NULL,
   IsAllKalacredit BIT NULL,
   IsAllUsercredit BIT NULL,
   CodeShobeh BIGINT NULL,
   IsActive BIT NULL
)
GO
CREATE TABLE An_linkUserAnbar (
   CodeAnbar BIGINT NOT NULL,
   UserCode INT NOT NULL,
   PRIMARY KEY (CodeAnbar, UserCode)
)
GO
CREATE TABLE PhoneBook (
   Code INT IDENTITY(1,1) PRIMARY KEY,
   Name NVARCHAR(200) NOT NULL,
   Phone NVARCHAR(50) NULL,
   Mobile NVARCHAR(50) NULL,
   Tozihat NVARCHAR(MAX) NULL
)
GO
-- Document types; CodeMoadel is the fixed parent model (v_MoadelBaFactorTypes), NoeeGardesh the direction (1 in, -1 out),
-- StateMojodi whether the type moves inventory.
CREATE TABLE FactorTypes (
   Code INT NOT NULL PRIMARY KEY,
   Name NVARCHAR(200) NOT NULL,
   CodeMoadel INT NOT NULL,
   NoeeGardesh INT NULL,
   StateMojodi INT NULL,
   SabtSanad BIT NULL,
   Tozihat NVARCHAR(MAX) NULL,
   IsDoEditCode BIT NULL,
   Moain_no_In BIGINT NULL,
   Hesab_No_In BIGINT NULL,
   Moain_no_Out BIGINT NULL,
   Hesab_No_Out BIGINT NULL,
   Moain_No_Tamam BIGINT NULL,
   Hesab_No_Tamam BIGINT NULL,
   Moain_No_TarafH BIGINT NULL,
   CodeSanadMabna INT NULL,
   Active BIT NULL,
   BaseRequire BIT NULL,
   IrTaxType INT NULL,
   IrTaxTmpl INT NULL,
   CanChangeBaseTarafH BIT NULL,
   OlnlyUpdated_Mabna BIT NULL
)
GO
-- Document header (invoice or warehouse document), keyed by fiscal year and serial.
CREATE TABLE Factor (
   Code BIGINT NOT NULL,
   SalMali SMALLINT NOT NULL,
   Id BIGINT NULL,
   CodeUser BIGINT NULL,
   CodeAtf NVARCHAR(100) NULL,
   State INT NOT NULL,
   Code_Tarafh BIGINT NULL,
   Code_Tarafh2 BIGINT NULL,
   CustomerDesc NVARCHAR(200) NULL,
   EtcTel NVARCHAR(50) NULL,
   Tozihat NVARCHAR(MAX) NULL,
   DateM DATETIME NULL,
   DateF NVARCHAR(10) NULL,
   InsertTime VARCHAR(8) NULL,
   Date_RegM DATETIME NULL,
   Code_Sl_Centers SMALLINT NULL,
   Bazaryab BIGINT NULL,
   CodePosSystem BIGINT NULL,
   CodeAnbarMoghabel BIGINT NULL,
   CodeHsSanad BIGINT NULL,
   Gatee BIT NULL,
   RegistrationSystem NVARCHAR(100) NULL,
   SaleSystemCode INT NULL,
   IsEbtal BIT NULL,
   CodeNoePardakht BIGINT NULL,
   AddressTahvilKala NVARCHAR(500) NULL,
   AddressTahvilFactor NVARCHAR(500) NULL,
   CodeUserInsert INT NULL,
   TaxId NVARCHAR(100) NULL,
   TmpTaxId NVARCHAR(100) NULL,
   TaxReferenceNumber NVARCHAR(100) NULL,
   IrTaxId NVARCHAR(100) NULL,
   CodeTaxTmpl INT NULL,
   CodeTaxType INT NULL,
   HasTaxArticle9 BIT NULL,
   TaxPayersIsControled BIT NULL,
   IsSent BIT NOT NULL DEFAULT 0,
   RoundAmount DECIMAL(28, 6) NULL,
   OrderingChannelCode SMALLINT NULL,
   SaleModelCode SMALLINT NULL,
   RoundAmountBase DECIMAL(28, 6) NULL,
   Takhfif DECIMAL(28, 6) NULL,
   UserNameInsert NVARCHAR(200) NULL,
   CodeShobeh BIGINT NULL,
   SaveCase NVARCHAR(100) NULL,
   StateSanad BIT NULL,
   Date_EditM DATETIME NULL,
   Date_Edit NVARCHAR(10) NULL,
   EditTime VARCHAR(8) NULL,
   CodeUserUpdate INT NULL,
   CodeUserGhatie INT NULL,
   IsSanadUpdated BIT NOT NULL DEFAULT 0,
   PRIMARY KEY (SalMali, Code)
)
GO
-- Document lines; CodeRizMabna points at the line a later line was made from.
CREATE TABLE RizFactor (
   Code INT IDENTITY(1,1) PRIMARY KEY,
   Factor_No BIGINT NOT NULL,
   SalMali SMALLINT NOT NULL,
   Code_kala BIGINT NOT NULL,
   CodePartProperty BIGINT NULL,
   Code_Unit BIGINT NULL,
   Code_Anbar BIGINT NULL,
   Qty DECIMAL(28, 6) NULL,
   UnitRate DECIMAL(28, 6) NULL,
   ZaribTabdil DECIMAL(28, 6) NULL,
   SerialNo NVARCHAR(100) NULL,
   ExpireDate NVARCHAR(10) NULL,
   SumMablagh DECIMAL(28, 6) NULL,
   MablaghMaliyat DECIMAL(28, 6) NULL,
   MablaghAvarez DECIMAL(28, 6) NULL,
   Takhfif_Riz DECIMAL(28, 6) NULL,
   CodeArz BIGINT NULL,
   Zarib_Arz DECIMAL(28, 6) NULL,
   CodeRizMabna INT NULL,
   CanBeMabna BIT NULL,
   -- The unit price: the line's sum over its quantity (no statement writes it).
   fi AS (CASE WHEN ISNULL(Qty, 0) = 0 THEN 0 ELSE ISNULL(SumMablagh, 0) / ABS(Qty) END),
   GeymatTamamShodeh DECIMAL(28, 6) NULL,
   Code_Hs_SanadAn BIGINT NULL,
   Radif INT NULL,
   Tozihat NVARCHAR(MAX) NULL,
   Active_No NVARCHAR(100) NULL,
   Active_Date NVARCHAR(10) NULL,
   Weight DECIMAL(28, 6) NULL,
   Volume DECIMAL(28, 6) NULL,
   QtyReMain DECIMAL(28, 6) NULL,
   SummeryRiz01 NVARCHAR(MAX) NULL,
   CodeRizIn INT NULL
)
GO
-- Document lines with their header keys and what is left of each line (its quantity less the lines made from it).

-- A product's barcodes and the stores it may be kept in.
CREATE TABLE An_BarCodeKala (
   Id BIGINT IDENTITY(1,1),
   CodeKala BIGINT NOT NULL,
   BarCode NVARCHAR(100) NOT NULL,
   PRIMARY KEY (CodeKala, BarCode)
)
GO
CREATE TABLE An_linkKalaAnbar (
   CodeKala BIGINT NOT NULL,
   CodeAnbar BIGINT NOT NULL,
   PRIMARY KEY (CodeKala, CodeAnbar)
)
GO
-- The products of a discount list (Sl_TakhfifList), removed with their product.
CREATE TABLE Sl_KalaList (
   Code INT IDENTITY(1,1) PRIMARY KEY,
   CodeListTakhfif INT NOT NULL,
   CodeKala BIGINT NOT NULL,
   CodePartProperty BIGINT NULL,
   TakhfifAmount DECIMAL(28, 6) NULL,
   TakhfifType BIT NULL
)
GO
-- The tax office's units of measure, as the operator loads them; V_Tax_Units reads them.
CREATE TABLE Tax_Units (
   Code INT NOT NULL PRIMARY KEY,
   Name NVARCHAR(200) NOT NULL
)
GO
-- Default summaries (notes a sale line may carry) and the products they are offered for.
CREATE TABLE Sl_DefaultSummary (
   Code SMALLINT NOT NULL PRIMARY KEY,
   Name NVARCHAR(200) NOT NULL,
   IsGeneral BIT NULL
)
GO
CREATE TABLE Sl_Product_DefaultSummary (
   ProductCode BIGINT NOT NULL,
   DefaultSummaryCode SMALLINT NOT NULL,
   PRIMARY KEY (ProductCode, DefaultSummaryCode)
)
GO
CREATE TABLE Sl_ModifierDetail (
   Code SMALLINT NOT NULL PRIMARY KEY,
   Name NVARCHAR(200) NOT NULL,
   Price DECIMAL(28, 6) NULL,
   IsDefault BIT NULL,
   Summary NVARCHAR(400) NULL,
   ModifierCode SMALLINT NOT NULL,
   IsActive BIT NULL
)
GO
-- The modifier details chosen on a document line.
CREATE TABLE Sl_FactorItem_ModifierDetail (
   Code INT IDENTITY(1,1) PRIMARY KEY,
   FactorItemCode INT NOT NULL,
   ModifierDetailCode SMALLINT NOT NULL,
   Price DECIMAL(28, 6) NULL
)
GO
-- Label print templates.
CREATE TABLE BarcodeTemplateTbl (
   Code INT NOT NULL PRIMARY KEY,
   Name NVARCHAR(200) NOT NULL,
   MarginTop INT NULL,
   MarginBottom INT NULL,
   MarginRight INT NULL,
   MarginLeft INT NULL,
   LabelWidth INT NULL,
   LabelHeight INT NULL,
   StandardCode INT NULL,
   PaperTypeCode INT NULL,
   PaperWidth DECIMAL(18, 4) NULL,
   LabelMarginRight INT NULL,
   LabelMarginTop INT NULL,
   Type INT NULL
)
GO
-- Stock counts (inventory takings) of a fiscal year, with the surplus and shortage documents made from them,
-- and their tags: a product's first and second count.
CREATE TABLE An_DoreAnbargardani (
   Code BIGINT NOT NULL,
   SalMali SMALLINT NOT NULL,
   Name NVARCHAR(200) NULL,
   CodeSanadEzafi BIGINT NULL,
   CodeSanadKasr BIGINT NULL,
   PRIMARY KEY (SalMali, Code)
)
GO
CREATE TABLE An_Tag (
   Code INT IDENTITY(1,1) PRIMARY KEY,
   CodeDore BIGINT NOT NULL,
   CodeKala BIGINT NOT NULL,
   CodePartProperty BIGINT NULL,
   FirstCount DECIMAL(28, 6) NULL,
   SecondCount DECIMAL(28, 6) NULL
)
GO
-- The fixed parent models of the document types (DocumentTypeParent); IsAnbar is 1 for the warehouse-only models,
-- NoeeGardesh their direction (1 in, -1 out, 0 none), SabtSanad whether they are posted, StateMojodi whether they move stock,
-- HasManualRialAnbar whether their lines' prime cost is the price entered on them (purchases).
CREATE VIEW v_MoadelBaFactorTypes
AS
SELECT Code = 1, Name = N'Sale', IsAnbar = CAST(0 AS BIT), NoeeGardesh = -1, SabtSanad = CAST(1 AS BIT), StateMojodi = CAST(1 AS BIT), HasManualRialAnbar = CAST(0 AS BIT)
UNION ALL SELECT 2, N'Purchase', CAST(0 AS BIT), 1, CAST(1 AS BIT), CAST(1 AS BIT), CAST(1 AS BIT)
UNION ALL SELECT 10, N'ReturnSale', CAST(0 AS BIT), 1, CAST(1 AS BIT), CAST(1 AS BIT), CAST(0 AS BIT)
UNION ALL SELECT 11, N'Production', CAST(1 AS BIT), 1, CAST(1 AS BIT), CAST(1 AS BIT), CAST(0 AS BIT)
UNION ALL SELECT 13, N'ReturnPurchase', CAST(0 AS BIT), -1, CAST(1 AS BIT), CAST(1 AS BIT), CAST(0 AS BIT)
UNION ALL SELECT 14, N'WareHouseTransferOut', CAST(1 AS BIT), -1, CAST(1 AS BIT), CAST(1 AS BIT), CAST(0 AS BIT)
UNION ALL SELECT 15, N'WareHouseTransferIn', CAST(1 AS BIT), 1, CAST(1 AS BIT), CAST(1 AS BIT), CAST(0 AS BIT)
UNION ALL SELECT 20, N'PreInvoice', CAST(0 AS BIT), 0, CAST(0 AS BIT), CAST(0 AS BIT), CAST(0 AS BIT)
UNION ALL SELECT 24, N'TaxPayersCancel', CAST(0 AS BIT), 0, CAST(0 AS BIT), CAST(0 AS BIT), CAST(0 AS BIT)
UNION ALL SELECT 25, N'TaxPayersCorrection', CAST(0 AS BIT), 0, CAST(0 AS BIT), CAST(0 AS BIT), CAST(0 AS BIT)
UNION ALL SELECT 26, N'TaxPayersSaleCancel', CAST(0 AS BIT), 0, CAST(0 AS BIT), CAST(0 AS BIT), CAST(0 AS BIT)
UNION ALL SELECT 29, N'TaxPayersReturnPurchaseCancel', CAST(0 AS BIT), 0, CAST(0 AS BIT), CAST(0 AS BIT), CAST(0 AS BIT)
GO
-- Document lines under the prefixed names the costing lists read, with their product's id and unit's name.
CREATE VIEW Full_RizFactor
AS
SELECT
   RZ_Code = R.Code,
   RZ_Factor_No = R.Factor_No,
   Rz_SalMali = R.SalMali,
   RZ_Code_kala = R.Code_kala,
   Rz_CodePartProperty = R.CodePartProperty,
   RZ_Code_Unit = R.Code_Unit,
   UN_Name = U.Name,
   RZ_Qty = R.Qty,
   Rz_SumMablagh = R.SumMablagh,
   Rz_GeymatTamamShodeh = R.GeymatTamamShodeh,
   SerialNo = R.SerialNo,
   CodeRizMabna = R.CodeRizMabna,
   Ka_Shenaseh = K.Shenaseh,
   Ka_IsServices = ISNULL(K.Isservices, 0),
   Rz_Takhfif_Riz = R.Takhfif_Riz,
   Rz_maliyat = R.MablaghMaliyat,
   Rz_Avarez = R.MablaghAvarez,
   -- The line's amount on the side of its document type's direction: an input type's is in, any other's out.
   Rz_Qty_Fi_In = CASE WHEN T.NoeeGardesh > 0 THEN ISNULL(R.SumMablagh, 0) ELSE 0 END,
   Rz_Qty_Fi_Out = CASE WHEN T.NoeeGardesh > 0 THEN 0 ELSE ISNULL(R.SumMablagh, 0) END
FROM RizFactor R
LEFT JOIN Kala K ON K.Code = R.Code_kala
LEFT JOIN Kala_Unit U ON U.Code = R.Code_Unit
LEFT JOIN Factor F ON F.Code = R.Factor_No AND F.SalMali = R.SalMali
LEFT JOIN FactorTypes T ON T.Code = F.State
GO
-- Each product, and each of its variants (CodePartProperty), with the name the costing lists show.
CREATE VIEW V_An_KalaPartProperty
AS
SELECT Code = K.Code, CodePartProperty = CAST(NULL AS BIGINT), NameKala = K.Name, Shenaseh = K.Shenaseh
FROM Kala K
UNION ALL
SELECT K.Code, P.Code, K.Name + N' ' + ISNULL(P.Name, N''), K.Shenaseh
FROM Kala K
INNER JOIN An_PartProperty P ON P.CodeKala = K.Code
GO
-- Document lines with their document's date, branch and type, as the input costing and the stock balances read them.
CREATE VIEW v_RizFactorLight
AS
SELECT
   Code = R.Code,
   SalMali = R.SalMali,
   Code_kala = R.Code_kala,
   CodePartProperty = R.CodePartProperty,
   Code_Anbar = R.Code_Anbar,
   Qty = R.Qty,
   -- The signed quantity in the product's main unit: inputs add, outputs take away.
   QtyMain = ABS(ISNULL(R.Qty, 0)) * ISNULL(R.UnitRate, 1) * T.NoeeGardesh,
   fi = R.fi,
   Zarib_Arz = ISNULL(R.Zarib_Arz, 1),
   CodeRizMabna = R.CodeRizMabna,
   DateM = F.DateM,
   IsEbtal = F.IsEbtal,
   CodeOwnerShobeh = A.CodeShobeh,
   StateMojodi = T.StateMojodi,
   CodeMoadel = T.CodeMoadel,
   InsertTime = F.InsertTime,
   SerialNo = R.SerialNo,
   ExpireDate = R.ExpireDate,
   NameKala = (SELECT Name FROM Kala WHERE Code = R.Code_kala),
   State_Serialkala = (SELECT State_Serialkala FROM Kala WHERE Code = R.Code_kala),
   -- The line's document, amount and prime cost, its product's main unit (QtyMain's) and its document type's name,
   -- as a production order's detail lists read them.
   Factor_No = R.Factor_No,
   SumMablagh = R.SumMablagh,
   GeymatTamamShodeh = R.GeymatTamamShodeh,
   CodeBaseUnit = (SELECT Unit FROM Kala WHERE Code = R.Code_kala),
   NameType = T.Name
FROM RizFactor R
INNER JOIN Factor F ON F.Code = R.Factor_No AND F.SalMali = R.SalMali
INNER JOIN FactorTypes T ON T.Code = F.State
LEFT JOIN Anbar A ON A.Code = R.Code_Anbar
GO
-- Document lines with their header, type, product, unit and store, and what is left of each line (its quantity less the
-- lines made from it).
CREATE VIEW V_An_RizSanadMandeh
AS
SELECT
   FC_Code = F.Code,
   Fc_SalMali = F.SalMali,
   FC_Id = F.Id,
   FC_State = F.State,
   FC_Code_Tarafh = F.Code_Tarafh,
   FT_Name = T.Name,
   FT_CodeMoadel = T.CodeMoadel,
   RZ_Code = R.Code,
   RZ_Factor_No = R.Factor_No,
   Rz_SalMali = R.SalMali,
   RZ_Code_kala = R.Code_kala,
   Rz_CodePartProperty = R.CodePartProperty,
   RZ_Code_Unit = R.Code_Unit,
   RZ_Code_Anbar = R.Code_Anbar,
   Rz_CodeArz = R.CodeArz,
   Rz_Zarib_Arz = R.Zarib_Arz,
   Rz_Qty = R.Qty,
   Rz_Fi = R.fi,
   Rz_ZaribTabdil = ISNULL(R.UnitRate, 1),
   Rz_Tozihat = R.Tozihat,
   Rz_Active_No = R.Active_No,
   Rz_Active_Date = R.Active_Date,
   Rz_Code_Hs_SanadAn = R.Code_Hs_SanadAn,
   CodeRizMabna = R.CodeRizMabna,
   Rz_GeymatTamamShodeh = R.GeymatTamamShodeh,
   ExpireDate = R.ExpireDate,
   Qty = R.Qty,
   Mandeh = ISNULL(R.Qty, 0) - ISNULL((SELECT SUM(ISNULL(R2.Qty, 0)) FROM RizFactor R2 WHERE R2.CodeRizMabna = R.Code), 0),
   Rz_Maliyat = R.MablaghMaliyat,
   Rz_Avarez = R.MablaghAvarez,
   Rz_Takhfif_Riz = R.Takhfif_Riz,
   Rz_SumMablagh = R.SumMablagh,
   Rz_CanBeMabna = R.CanBeMabna,
   KA_Shenaseh = K.Shenaseh,
   KA_Name = K.Name,
   KA_TaxType = K.TaxType,
   KA_State_SerialKala = K.State_Serialkala,
   KA_IsServices = K.Isservices,
   KA_Name_Unit_Base = MU.Name,
   UN_Name = U.Name,
   UN_DecimalCount = ISNULL(U.DecimalCount, 0),
   ZaribTabdil = ISNULL(SU.ZaribTabdil, 1),
   AN_Name = A.Name
FROM RizFactor R
INNER JOIN Factor F ON F.Code = R.Factor_No AND F.SalMali = R.SalMali
INNER JOIN FactorTypes T ON T.Code = F.State
LEFT JOIN Kala K ON K.Code = R.Code_kala
LEFT JOIN Kala_Unit MU ON MU.Code = K.Unit
LEFT JOIN Kala_Unit U ON U.Code = R.Code_Unit
LEFT JOIN AN_SecondaryKalaUnits SU ON SU.CodeKala = R.Code_kala AND SU.CodeUnit = R.Code_Unit
LEFT JOIN Anbar A ON A.Code = R.Code_Anbar
GO
-- Document headers with their type, correspondents, currency and their lines' sums, as the invoice lists and the tax-office
-- queries read them.
CREATE VIEW V_An_SanadPrice
AS
SELECT
   Fc_Code = F.Code,
   Fc_SalMali = F.SalMali,
   SalMali = F.SalMali,
   Fc_Id = F.Id,
   Fc_State = F.State,
   Fc_Gatee = F.Gatee,
   Fc_DateM = F.DateM,
   Fc_InsertTime = F.InsertTime,
   Fc_HasTaxArticle9 = F.HasTaxArticle9,
   Fc_IsEbtal = ISNULL(F.IsEbtal, 0),
   Fc_IsSanadUpdated = F.IsSanadUpdated,
   Fc_Code_Tarafh = F.Code_Tarafh,
   Fc_Code_Tarafh2 = F.Code_Tarafh2,
   FC_NameTarafh2 = LTRIM(RTRIM(ISNULL(T2.Name, N'') + N' ' + ISNULL(T2.Famil, N''))),
   FC_BazarYab = F.Bazaryab,
   FC_BazaryabName = LTRIM(RTRIM(ISNULL(Bz.Name, N'') + N' ' + ISNULL(Bz.Famil, N''))),
   FT_CodeMoadel = T.CodeMoadel,
   TaxReferenceNumber = F.TaxReferenceNumber,
   TaxId = F.TaxId,
   IrTaxId = F.IrTaxId,
   CodeTaxType = F.CodeTaxType,
   CodeTaxTmpl = F.CodeTaxTmpl,
   Fc_DateF = F.DateF,
   FC_Date_Reg = dbo.Fn_Gn_GetDate10(F.Date_RegM),
   Fc_date_regm = F.Date_RegM,
   Fc_Date_EditM = F.Date_EditM,
   FC_Date_Edit = F.Date_Edit,
   Fc_EditTime = F.EditTime,
   Fc_Tozihat = F.Tozihat,
   Fc_CodeHsSanad = F.CodeHsSanad,
   Fc_CodeUserInsert = F.CodeUserInsert,
   UserNameInserSanad = ISNULL(F.UserNameInsert, U.UserName),
   Fc_OrderingChannelCode = F.OrderingChannelCode,
   FC_AddressTahvilKala = F.AddressTahvilKala,
   FC_AddressTahvilFactor = F.AddressTahvilFactor,
   CustomerDesc = F.CustomerDesc,
   EtcTel = F.EtcTel,
   Code_SL_Centers = F.Code_Sl_Centers,
   Fc_Namesl_center = C.Name,
   CodePosSystem = F.CodePosSystem,
   CodeOwnerShobeh = F.CodeShobeh,
   RegistrationSystem = F.RegistrationSystem,
   CodeNoePardakht = F.CodeNoePardakht,
   FT_Name = T.Name,
   FT_NoeeGardesh = T.NoeeGardesh,
   FT_StateMojodi = T.StateMojodi,
   FT_SabtSanad = T.SabtSanad,
   FT_Tozihat = T.Tozihat,
   TH_Name = Th.Name,
   TH_Famil = Th.Famil,
   TH_FullNameFamil = LTRIM(RTRIM(ISNULL(Th.Name, N'') + N' ' + ISNULL(Th.Famil, N''))),
   Th_MobileNo = Th.MobileNo,
   Th_Email = Th.Email,
   Th_Address = Th.Address,
   Th_CodeMelli = Th.CodeMelli,
   Th_CodeEgtesadi = Th.CodeEgtesadi,
   TH_Moain_No = Th.moain_no,
   TH_Hesab_No = Th.Hesab_No,
   Th_Noetarafh_Name = Nt.Name,
   -- The lines carry the currency and store: the document's are its lines' (the lowest store of a document of several).
   CodeArz = R.CodeArz,
   ZaribArz = R.ZaribArz,
   NameArz = A.Name,
   DecimalCount = ISNULL(A.DecimalCount, 0),
   IsBase_currency = A.IsBase_currency,
   AnbarCode = R.AnbarCode,
   CountRiz = ISNULL(R.CountRiz, 0),
   CountNoRial = ISNULL(R.CountNoRial, 0),
   MinCodeMabna = R.MinCodeMabna,
   GeymatTamamShodeh = R.GeymatTamamShodeh,
   SumMablagh = R.SumMablagh,
   -- The lines' sums on the side of the type's direction: an input type's are in, any other's out.
   Rz_Qty_Fi_In = CASE WHEN T.NoeeGardesh > 0 THEN ISNULL(R.SumMablagh, 0) ELSE 0 END,
   Rz_Qty_Fi_Out = CASE WHEN T.NoeeGardesh > 0 THEN 0 ELSE ISNULL(R.SumMablagh, 0) END,
   TotalPrice = R.TotalPrice,
   TotalPriceIn = CASE WHEN T.NoeeGardesh > 0 THEN ISNULL(R.TotalPrice, 0) ELSE 0 END,
   TotalPriceOut = CASE WHEN T.NoeeGardesh > 0 THEN 0 ELSE ISNULL(R.TotalPrice, 0) END,
   Rz_SumTakhfif = R.SumTakhfif,
   SumTakhfifRiz = R.SumTakhfif,
   SumMaliyatRiz = R.SumMaliyat,
   SumAvarezRiz = R.SumAvarez
FROM Factor F
INNER JOIN FactorTypes T ON T.Code = F.State
LEFT JOIN TarafH Th ON Th.Code = F.Code_Tarafh
LEFT JOIN NoeeTarafH Nt ON Nt.Code = Th.noeetarafh
LEFT JOIN TarafH T2 ON T2.Code = F.Code_Tarafh2
LEFT JOIN TarafH Bz ON Bz.Code = F.Bazaryab
LEFT JOIN Sl_Centers C ON C.Code = F.Code_Sl_Centers
LEFT JOIN LUsers U ON U.UserCode = F.CodeUserInsert
LEFT JOIN (
   SELECT Factor_No, SalMali,
      CountRiz = COUNT(*),
      CountNoRial = SUM(CASE WHEN ISNULL(GeymatTamamShodeh, 0) = 0 THEN 1 ELSE 0 END),
      CodeArz = MIN(CodeArz),
      ZaribArz = MAX(ISNULL(Zarib_Arz, 1)),
      AnbarCode = MIN(Code_Anbar),
      MinCodeMabna = MIN(CodeRizMabna),
      GeymatTamamShodeh = SUM(ISNULL(GeymatTamamShodeh, 0)),
      SumMablagh = SUM(ISNULL(SumMablagh, 0)),
      SumTakhfif = SUM(ISNULL(Takhfif_Riz, 0)),
      SumMaliyat = SUM(ISNULL(MablaghMaliyat, 0)),
      SumAvarez = SUM(ISNULL(MablaghAvarez, 0)),
      TotalPrice = SUM(ISNULL(SumMablagh, 0) - ISNULL(Takhfif_Riz, 0) + ISNULL(MablaghMaliyat, 0) + ISNULL(MablaghAvarez, 0))
   FROM RizFactor
   GROUP BY Factor_No, SalMali
) R ON R.Factor_No = F.Code AND R.SalMali = F.SalMali
LEFT JOIN HS_Arzha A ON A.Code = R.CodeArz
GO
-- The next document number of a document type in a fiscal year. Numbered the tax payers' way (@IsTaxPayersNumbering = 1),
-- the types of one parent model share one run of numbers; else each type has its own.
CREATE FUNCTION Fn_An_GetNewId2 (@DocumentTypeCode INT, @SalMali SMALLINT, @IsTaxPayersNumbering BIT)
RETURNS BIGINT
AS
BEGIN
   DECLARE @Max BIGINT
   IF @IsTaxPayersNumbering = 1
      SELECT @Max = MAX(F.Id)
        FROM Factor F
       INNER JOIN FactorTypes T ON T.Code = F.State
       WHERE F.SalMali = @SalMali
         AND T.CodeMoadel = (SELECT CodeMoadel FROM FactorTypes WHERE Code = @DocumentTypeCode)
   ELSE
      SELECT @Max = MAX(Id) FROM Factor WHERE SalMali = @SalMali AND State = @DocumentTypeCode
   RETURN ISNULL(@Max, 0) + 1
END
GO
-- Average costing of one stock-moving output line: its quantity at the average unit cost of the product's
-- (and variant's) inputs of the fiscal year up to the line's date. @Mode is sent as 0.
CREATE PROCEDURE SP_AN_DoOutputPricingKala
   @ItemCode INT,
   @Mode INT
AS
BEGIN
   DECLARE @Kala BIGINT
   DECLARE @Prop BIGINT
   DECLARE @SalMali SMALLINT
   DECLARE @DateM DATETIME
   DECLARE @Qty DECIMAL(28, 6)
   SELECT @Kala = R.Code_kala, @Prop = ISNULL(R.CodePartProperty, 0), @SalMali = R.SalMali, @DateM = F.DateM, @Qty = ABS(ISNULL(R.Qty, 0))
     FROM RizFactor R
    INNER JOIN Factor F ON F.Code = R.Factor_No AND F.SalMali = R.SalMali
    WHERE R.Code = @ItemCode

   DECLARE @InQty DECIMAL(28, 6)
   DECLARE @InValue DECIMAL(28, 6)
   SELECT @InQty = SUM(ABS(R.Qty)), @InValue = SUM(ISNULL(R.GeymatTamamShodeh, 0))
     FROM RizFactor R
    INNER JOIN Factor F ON F.Code = R.Factor_No AND F.SalMali = R.SalMali
    INNER JOIN FactorTypes T ON T.Code = F.State
    WHERE T.StateMojodi = 1 AND T.NoeeGardesh = 1 AND ISNULL(F.IsEbtal, 0) = 0
      AND R.Code_kala = @Kala AND ISNULL(R.CodePartProperty, 0) = @Prop AND R.SalMali = @SalMali
      AND F.DateM <= @DateM AND ISNULL(R.Qty, 0) <> 0

   UPDATE RizFactor
      SET GeymatTamamShodeh = CASE WHEN ISNULL(@InQty, 0) > 0 THEN ROUND(@InValue / @InQty * @Qty, 0) ELSE 0 END
    WHERE Code = @ItemCode
END
GO
-- FIFO costing of one stock-moving output line: the product's (and variant's) inputs of the fiscal year, oldest first,
-- less what the earlier outputs took, give up the line's quantity at their own unit costs.
CREATE PROCEDURE An_SetFifoRialArtikl
   @ItemCode INT
AS
BEGIN
   DECLARE @Kala BIGINT
   DECLARE @Prop BIGINT
   DECLARE @SalMali SMALLINT
   DECLARE @DateM DATETIME
   DECLARE @Qty DECIMAL(28, 6)
   SELECT @Kala = R.Code_kala, @Prop = ISNULL(R.CodePartProperty, 0), @SalMali = R.SalMali, @DateM = F.DateM, @Qty = ABS(ISNULL(R.Qty, 0))
     FROM RizFactor R
    INNER JOIN Factor F ON F.Code = R.Factor_No AND F.SalMali = R.SalMali
    WHERE R.Code = @ItemCode

   DECLARE @Skip DECIMAL(28, 6)
   SELECT @Skip = ISNULL(SUM(ABS(R.Qty)), 0)
     FROM RizFactor R
    INNER JOIN Factor F ON F.Code = R.Factor_No AND F.SalMali = R.SalMali
    INNER JOIN FactorTypes T ON T.Code = F.State
    WHERE T.StateMojodi = 1 AND T.NoeeGardesh = -1 AND ISNULL(F.IsEbtal, 0) = 0
      AND R.Code_kala = @Kala AND ISNULL(R.CodePartProperty, 0) = @Prop AND R.SalMali = @SalMali
      AND R.Code <> @ItemCode AND (F.DateM < @DateM OR (F.DateM = @DateM AND R.Code < @ItemCode))

   CREATE TABLE #In (Row INT, Qty DECIMAL(28, 6), Price DECIMAL(28, 6))
   INSERT INTO #In (Row, Qty, Price)
   SELECT ROW_NUMBER() OVER (ORDER BY F.DateM, F.InsertTime, R.Code), ABS(R.Qty), ISNULL(R.GeymatTamamShodeh, 0) / ABS(R.Qty)
     FROM RizFactor R
    INNER JOIN Factor F ON F.Code = R.Factor_No AND F.SalMali = R.SalMali
    INNER JOIN FactorTypes T ON T.Code = F.State
    WHERE T.StateMojodi = 1 AND T.NoeeGardesh = 1 AND ISNULL(F.IsEbtal, 0) = 0
      AND R.Code_kala = @Kala AND ISNULL(R.CodePartProperty, 0) = @Prop AND R.SalMali = @SalMali
      AND F.DateM <= @DateM AND ISNULL(R.Qty, 0) <> 0

   DECLARE @Row INT = 1
   DECLARE @Count INT = (SELECT COUNT(*) FROM #In)
   DECLARE @Left DECIMAL(28, 6) = @Qty
   DECLARE @Value DECIMAL(28, 6) = 0
   DECLARE @InQty DECIMAL(28, 6)
   DECLARE @Price DECIMAL(28, 6)
   DECLARE @Take DECIMAL(28, 6)
   WHILE @Row <= @Count AND @Left > 0
   BEGIN
      SELECT @InQty = Qty, @Price = Price FROM #In WHERE Row = @Row
      IF @Skip >= @InQty
         SET @Skip = @Skip - @InQty
      ELSE
      BEGIN
         SET @InQty = @InQty - @Skip
         SET @Skip = 0
         SET @Take = CASE WHEN @InQty < @Left THEN @InQty ELSE @Left END
         SET @Value = @Value + @Take * @Price
         SET @Left = @Left - @Take
      END
      SET @Row = @Row + 1
   END

   UPDATE RizFactor SET GeymatTamamShodeh = ROUND(@Value, 0) WHERE Code = @ItemCode
   DROP TABLE #In
END
GO
CREATE VIEW V_Tax_Units
AS
SELECT Code, Name FROM Tax_Units
GO
USE ValtelixPlusExtDbApp
GO
-- The tax office's product types (FinanceDepartmentGroup), as the operator loads them.
CREATE TABLE Gn_TaxKalaType (
   ID INT NOT NULL PRIMARY KEY,
   title NVARCHAR(300) NOT NULL
)
GO
