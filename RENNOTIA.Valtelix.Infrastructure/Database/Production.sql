-- Production.sql: the Production module's objects - cost types, production requests, formulas (supplies, waste, costs),
-- forecasts and orders with their cost and stock rows, and the average and last-buy price functions they read.

CREATE TABLE Tl_HazinehKhadamatTypes (
   Code BIGINT NOT NULL PRIMARY KEY,
   Name NVARCHAR(200) NOT NULL,
   CodeTafsil BIGINT NULL,
   CodeMoain BIGINT NULL,
   IncDec INT NULL,
   Tozihat NVARCHAR(MAX) NULL,
   CodeMhazineh BIGINT NULL,
   CodeProject BIGINT NULL
)
GO
CREATE TABLE Tl_DarkhastTolid (
   Code BIGINT NOT NULL PRIMARY KEY,
   Name NVARCHAR(300) NULL,
   CodeTarafH BIGINT NULL,
   CodeKala BIGINT NOT NULL,
   CodePartProperty BIGINT NULL,
   CodeUnit BIGINT NOT NULL,
   Qty DECIMAL(28, 6) NOT NULL,
   CodePeigiri NVARCHAR(100) NULL,
   RegDateM DATETIME NULL,
   RegDate VARCHAR(10) NULL,
   DatePeigiriM DATETIME NULL,
   DatePeigiri VARCHAR(10) NULL,
   DateNiazM DATETIME NULL,
   DateNiaz VARCHAR(10) NULL,
   Tozihat NVARCHAR(MAX) NULL
)
GO
CREATE TABLE Tl_Formula (
   Code BIGINT NOT NULL PRIMARY KEY,
   CodePartProp BIGINT NULL,
   Name NVARCHAR(300) NULL,
   CodeKala BIGINT NOT NULL,
   CodeUnit BIGINT NOT NULL,
   RegDate VARCHAR(10) NULL,
   RegDateM DATETIME NULL,
   Tozihat NVARCHAR(MAX) NULL,
   CodeAnbar BIGINT NULL,
   Version NVARCHAR(50) NULL
)
GO
CREATE TABLE Tl_RizFormula (
   Code BIGINT NOT NULL PRIMARY KEY,
   CodeFormul BIGINT NOT NULL,
   Radif INT NULL,
   CodeAnbar BIGINT NULL,
   CodeKala BIGINT NOT NULL,
   CodeUnit BIGINT NOT NULL,
   Qty DECIMAL(28, 6) NULL,
   Price DECIMAL(28, 6) NULL,
   Tozihat NVARCHAR(MAX) NULL,
   IsMahsul BIT NULL,
   CodePartProperty BIGINT NULL,
   AbsorptionPercent DECIMAL(28, 6) NULL
)
GO
CREATE TABLE Tl_FormulHazineKhadamat (
   Code BIGINT NOT NULL PRIMARY KEY,
   CodeFormul BIGINT NOT NULL,
   CodeHazineKhadamat BIGINT NOT NULL,
   Qty DECIMAL(28, 6) NULL,
   Tozihat NVARCHAR(MAX) NULL
)
GO
CREATE TABLE TL_KartStd (
   Code BIGINT NOT NULL PRIMARY KEY,
   SalMali SMALLINT NULL,
   CodeDarkhast BIGINT NULL,
   CodeFormula BIGINT NULL,
   Name NVARCHAR(300) NULL,
   CodeAnbar BIGINT NULL,
   CodeKala BIGINT NOT NULL,
   CodePartProp BIGINT NULL,
   CodeUnit BIGINT NOT NULL,
   Qty DECIMAL(28, 6) NULL,
   RegDate VARCHAR(10) NULL,
   RegDateM DATETIME NULL,
   CodePeigiri NVARCHAR(100) NULL,
   DatePeigiri VARCHAR(10) NULL,
   DatePeigiriM DATETIME NULL,
   Tozihat NVARCHAR(MAX) NULL,
   IsUpdated BIT NULL,
   CodeSanadMasraf BIGINT NULL,
   CodeSanadZayaat BIGINT NULL,
   CodeSanadTolid BIGINT NULL
)
GO
CREATE TABLE Tl_HazineKhadamatKartStd (
   Code BIGINT NOT NULL PRIMARY KEY,
   Radif INT NULL,
   CodeKartStd BIGINT NOT NULL,
   CodeHazineKhadamat BIGINT NOT NULL,
   Qty DECIMAL(28, 6) NULL,
   Tozihat NVARCHAR(MAX) NULL
)
GO
CREATE TABLE Tl_SefareshTolid (
   Code BIGINT NOT NULL PRIMARY KEY,
   CodeCard BIGINT NULL,
   SalMali SMALLINT NULL,
   CodeDarkhast BIGINT NULL,
   CodeCardStd BIGINT NULL,
   Name NVARCHAR(300) NULL,
   CodeAnbar BIGINT NULL,
   CodeKala BIGINT NOT NULL,
   CodePartProp BIGINT NULL,
   CodeUnit BIGINT NOT NULL,
   Qty DECIMAL(28, 6) NULL,
   RegDate VARCHAR(10) NULL,
   CodePeigiri NVARCHAR(100) NULL,
   DatePeigiri VARCHAR(10) NULL,
   RegDateM DATETIME NULL,
   DatePeigiriM DATETIME NULL,
   Tozihat NVARCHAR(MAX) NULL,
   IsUpdated BIT NULL,
   IsEtmam BIT NULL,
   Code_Hs_Sanad BIGINT NULL
)
GO
CREATE TABLE Tl_SefareshHazineKhadamat (
   Code BIGINT NOT NULL PRIMARY KEY,
   CodeSefaresh BIGINT NOT NULL,
   CodeHazineKhadamat BIGINT NOT NULL,
   Qty DECIMAL(28, 6) NULL,
   Tozihat NVARCHAR(MAX) NULL
)
GO
-- The costs (Badahkar) and services (Bastankar) posted on a document (Code_Factor), as a production card's document
-- reads them.
CREATE TABLE Hazineh_Khadamat (
   Code BIGINT IDENTITY(1,1) PRIMARY KEY,
   Code_Factor BIGINT NOT NULL,
   Badahkar DECIMAL(28, 6) NULL,
   Bastankar DECIMAL(28, 6) NULL
)
GO
CREATE TABLE Tl_RizSanadTolid (
   CodeTolid BIGINT NOT NULL,
   CodeAn_Sanad BIGINT NOT NULL,
   SalMaliSanad SMALLINT NOT NULL,
   CodeType TINYINT NOT NULL
)
GO
-- The lines of the warehouse documents made for each production order, with the order's part in them: STATE 0 for the
-- production announcement (CodeType 0), -1 for the supplies used (CodeType 1) and 1 for the wastes (CodeType 2).
CREATE VIEW V_Tl_SefareshFull
AS
SELECT
   CodeSefaresh = Tl.CodeTolid,
   CodeType = Tl.CodeType,
   STATE = CASE Tl.CodeType WHEN 0 THEN 0 WHEN 1 THEN -1 WHEN 2 THEN 1 END,
   Rz_Code = R.Code,
   Rz_Factor_No = R.Factor_No,
   Rz_SalMali = R.SalMali,
   Rz_Code_kala = R.Code_kala,
   Rz_Code_Unit = R.Code_Unit,
   Rz_Qty = R.Qty,
   Rz_SumMablagh = R.SumMablagh,
   Rz_GeymatTamamShodeh = R.GeymatTamamShodeh,
   Rz_Qty_Fi_In = ISNULL(R.SumMablagh, 0)
FROM Tl_RizSanadTolid Tl
INNER JOIN RizFactor R ON R.Factor_No = Tl.CodeAn_Sanad AND R.SalMali = Tl.SalMaliSanad
GO
-- Average unit price (base currency) of the product's incoming stock lines in the unit and fiscal year given: the lines of
-- documents that are not cancelled and whose type brings stock in. A property code of 0 stands for no property. 0 when none.
CREATE FUNCTION GetAverage_In_New (@CodeKala BIGINT, @CodeUnit BIGINT, @SalMali SMALLINT, @CodePartProperty BIGINT)
RETURNS DECIMAL(28, 6)
AS
BEGIN
   DECLARE @Qty DECIMAL(28, 6)
   DECLARE @Sum DECIMAL(28, 6)
   SELECT @Qty = SUM(ISNULL(R.Qty, 0)), @Sum = SUM(ISNULL(R.SumMablagh, 0) * ISNULL(R.Zarib_Arz, 1))
   FROM RizFactor R
   INNER JOIN Factor F ON F.Code = R.Factor_No AND F.SalMali = R.SalMali
   INNER JOIN FactorTypes T ON T.Code = F.State
   WHERE R.Code_kala = @CodeKala
      AND R.Code_Unit = @CodeUnit
      AND R.SalMali = @SalMali
      AND ISNULL(R.CodePartProperty, 0) = ISNULL(@CodePartProperty, 0)
      AND ISNULL(F.IsEbtal, 0) = 0
      AND T.NoeeGardesh = 1
      AND T.StateMojodi = 1
   IF ISNULL(@Qty, 0) = 0
      RETURN 0
   RETURN @Sum / @Qty
END
GO
-- Unit price (base currency) of the product's latest purchase line in the unit and fiscal year given (purchase model 2,
-- not cancelled), the newest document date first. A property code of 0 stands for no property. 0 when none.
CREATE FUNCTION GetLast_Buy_New (@CodeKala BIGINT, @CodeUnit BIGINT, @SalMali SMALLINT, @CodePartProperty BIGINT)
RETURNS DECIMAL(28, 6)
AS
BEGIN
   DECLARE @Price DECIMAL(28, 6)
   SELECT TOP 1 @Price = ISNULL(R.SumMablagh, 0) * ISNULL(R.Zarib_Arz, 1) / R.Qty
   FROM RizFactor R
   INNER JOIN Factor F ON F.Code = R.Factor_No AND F.SalMali = R.SalMali
   INNER JOIN FactorTypes T ON T.Code = F.State
   WHERE R.Code_kala = @CodeKala
      AND R.Code_Unit = @CodeUnit
      AND R.SalMali = @SalMali
      AND ISNULL(R.CodePartProperty, 0) = ISNULL(@CodePartProperty, 0)
      AND ISNULL(F.IsEbtal, 0) = 0
      AND T.CodeMoadel = 2
      AND ISNULL(R.Qty, 0) <> 0
   ORDER BY F.DateM DESC, R.Code DESC
   RETURN ISNULL(@Price, 0)
END
GO
