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

CREATE TABLE Tl_RizSanadTolid (
   CodeTolid BIGINT NOT NULL,
   CodeAn_Sanad BIGINT NOT NULL,
   SalMaliSanad SMALLINT NOT NULL,
   CodeType TINYINT NOT NULL
)
GO
