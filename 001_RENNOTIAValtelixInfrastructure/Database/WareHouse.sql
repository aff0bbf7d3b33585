-- WareHouse.sql: the WareHouse module's objects that the issue-22 routes read and write - products, units, stores, the phone book,
-- document types and documents (Factor, RizFactor) with the views over them that the inventory, tax and menu queries read.

CREATE TABLE Kala_Grp (
   Code BIGINT NOT NULL PRIMARY KEY,
   Name NVARCHAR(200) NOT NULL
)
GO

CREATE TABLE Kala_Unit (
   Code BIGINT NOT NULL PRIMARY KEY,
   Name NVARCHAR(100) NOT NULL,
   DecimalCount INT NULL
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
   TaxType INT NULL,
   TaxInPrice BIT NULL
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
   PRIMARY KEY (CodeKala, CodeUnit)
)
GO

CREATE TABLE An_PartProperty (
   Code BIGINT NOT NULL PRIMARY KEY,
   CodeKala BIGINT NOT NULL,
   Name NVARCHAR(300) NULL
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
   StateMojodi INT NULL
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
   SerialNo NVARCHAR(100) NULL,
   ExpireDate NVARCHAR(10) NULL,
   SumMablagh DECIMAL(28, 6) NULL,
   MablaghMaliyat DECIMAL(28, 6) NULL,
   MablaghAvarez DECIMAL(28, 6) NULL,
   Takhfif_Riz DECIMAL(28, 6) NULL,
   CodeArz BIGINT NULL,
   Zarib_Arz DECIMAL(28, 6) NULL,
   CodeRizMabna INT NULL,
   CanBeMabna BIT NULL
)
GO

-- The fixed parent models of the document types (DocumentTypeParent); IsAnbar is 1 for the warehouse-only models.
CREATE VIEW v_MoadelBaFactorTypes
AS
SELECT Code = 1, Name = N'Sale', IsAnbar = CAST(0 AS BIT)
UNION ALL SELECT 2, N'Purchase', CAST(0 AS BIT)
UNION ALL SELECT 10, N'ReturnSale', CAST(0 AS BIT)
UNION ALL SELECT 11, N'Production', CAST(1 AS BIT)
UNION ALL SELECT 13, N'ReturnPurchase', CAST(0 AS BIT)
UNION ALL SELECT 14, N'WareHouseTransferOut', CAST(1 AS BIT)
UNION ALL SELECT 15, N'WareHouseTransferIn', CAST(1 AS BIT)
UNION ALL SELECT 20, N'PreInvoice', CAST(0 AS BIT)
UNION ALL SELECT 24, N'TaxPayersCancel', CAST(0 AS BIT)
UNION ALL SELECT 25, N'TaxPayersCorrection', CAST(0 AS BIT)
UNION ALL SELECT 26, N'TaxPayersSaleCancel', CAST(0 AS BIT)
UNION ALL SELECT 29, N'TaxPayersReturnPurchaseCancel', CAST(0 AS BIT)
GO

-- Document lines with their header keys and what is left of each line (its quantity less the lines made from it).
CREATE VIEW V_An_RizSanadMandeh
AS
SELECT
   FC_Code = F.Code,
   Fc_SalMali = F.SalMali,
   RZ_Code = R.Code,
   RZ_Code_Anbar = R.Code_Anbar,
   Rz_CodeArz = R.CodeArz,
   Rz_Zarib_Arz = R.Zarib_Arz,
   Qty = R.Qty,
   Mandeh = ISNULL(R.Qty, 0) - ISNULL((SELECT SUM(ISNULL(R2.Qty, 0)) FROM RizFactor R2 WHERE R2.CodeRizMabna = R.Code), 0),
   Rz_Maliyat = R.MablaghMaliyat,
   Rz_Avarez = R.MablaghAvarez,
   Rz_Takhfif_Riz = R.Takhfif_Riz,
   Rz_SumMablagh = R.SumMablagh,
   Rz_CanBeMabna = R.CanBeMabna
FROM RizFactor R
INNER JOIN Factor F ON F.Code = R.Factor_No AND F.SalMali = R.SalMali
GO

-- Document headers with their type's parent model, as the tax-office queries read them.
CREATE VIEW V_An_SanadPrice
AS
SELECT
   Fc_Code = F.Code,
   Fc_SalMali = F.SalMali,
   Fc_Gatee = F.Gatee,
   Fc_DateM = F.DateM,
   Fc_InsertTime = F.InsertTime,
   Fc_HasTaxArticle9 = F.HasTaxArticle9,
   Fc_IsEbtal = ISNULL(F.IsEbtal, 0),
   Fc_Code_Tarafh = F.Code_Tarafh,
   FT_CodeMoadel = T.CodeMoadel,
   TaxReferenceNumber = F.TaxReferenceNumber,
   TaxId = F.TaxId
FROM Factor F
INNER JOIN FactorTypes T ON T.Code = F.State
GO
