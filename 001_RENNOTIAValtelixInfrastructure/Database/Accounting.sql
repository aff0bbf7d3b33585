-- Accounting.sql: the Accounting module's objects that the issue-22 routes read - accounting documents (TblSanad, NoteSanad:
-- the fiscal-year delete check and the document headers), detail and subsidiary accounts (joined by the shopping center and store lists).

CREATE TABLE TblSanad (
   Code BIGINT NOT NULL,
   SalMali SMALLINT NOT NULL,
   Gatee BIT NULL,
   PRIMARY KEY (SalMali, Code)
)
GO

CREATE TABLE NoteSanad (
   Code BIGINT NOT NULL,
   SalMali SMALLINT NOT NULL,
   PRIMARY KEY (SalMali, Code)
)
GO

CREATE TABLE Tblmoain (
   Code BIGINT NOT NULL PRIMARY KEY,
   CodeKol BIGINT NULL,
   Name NVARCHAR(200) NOT NULL,
   LatinName NVARCHAR(200) NULL,
   StateMandehHesab TINYINT NULL,
   DeActiveSalMali SMALLINT NULL,
   IsActive BIT NULL,
   State INT NOT NULL DEFAULT 0
)
GO

CREATE TABLE TblTafzili (
   Code BIGINT NOT NULL PRIMARY KEY,
   Id BIGINT NULL,
   Name NVARCHAR(200) NOT NULL,
   LatinName NVARCHAR(200) NULL,
   State INT NOT NULL DEFAULT 0,
   CodeMoain BIGINT NULL,
   HasSerialCheque BIT NULL,
   CodeShobeh BIGINT NULL,
   EtebarBD DECIMAL(18, 4) NULL,
   EtebarBs DECIMAL(18, 4) NULL,
   CodeArz INT NULL
)
GO

CREATE TABLE Hesab_Groups (
   Code BIGINT NOT NULL PRIMARY KEY,
   Name NVARCHAR(200) NULL,
   LatinName NVARCHAR(200) NULL,
   State INT NOT NULL DEFAULT 0
)
GO

CREATE TABLE Tblkol (
   Code BIGINT NOT NULL PRIMARY KEY,
   Name NVARCHAR(200) NULL,
   LatinName NVARCHAR(200) NULL,
   Code_Group BIGINT NULL,
   State INT NOT NULL DEFAULT 0,
   Code_SoratMali INT NULL
)
GO

CREATE TABLE TblMoainShenavar (
   CodeMoain BIGINT NOT NULL,
   CodeShenavar BIGINT NOT NULL,
   PRIMARY KEY (CodeMoain, CodeShenavar)
)
GO

CREATE TABLE Hs_StdSummery (
   Code BIGINT IDENTITY(1,1) NOT NULL PRIMARY KEY,
   Summery NVARCHAR(500) NULL,
   CodeMoein BIGINT NULL
)
GO

CREATE TABLE HS_CodeingLength (
   LenHesabGroups SMALLINT NOT NULL,
   LenKol SMALLINT NOT NULL,
   LenMoain SMALLINT NOT NULL,
   LenTafsil SMALLINT NOT NULL,
   LenTafsilGroups SMALLINT NOT NULL
)
GO

-- The detail account groups: subsidiary rows under a ledger account whose State is a detail level (20, 21, 22).
CREATE VIEW VTblMoain AS
SELECT Mo.Code, Mo.Name, Mo.LatinName, Mo.CodeKol, Ko_State = Ko.State
FROM Tblmoain Mo
INNER JOIN Tblkol Ko ON Ko.Code = Mo.CodeKol
GO

-- The detail account groups with their own state (the coding settings count them).
CREATE VIEW VTblKol_Control AS
SELECT Mo.Code, Mo.Name, Mo.CodeKol, Mo.State
FROM Tblmoain Mo
INNER JOIN Tblkol Ko ON Ko.Code = Mo.CodeKol
WHERE Ko.State IN (20, 21, 22)
GO

CREATE VIEW VTblTafzili_Control AS
SELECT Code, Id, Name, CodeMoain, State FROM TblTafzili
GO

-- The ledger accounts the detail levels' groups stand under (DetailAccountGroupDefaultAccounts), State being the level
-- (DetailAccountLevel: Detail 21, CostCenter 20, Project 22).
INSERT INTO Tblkol (Code, Name, State) VALUES (990, N'DetailBalance', 21), (991, N'SubsidiaryBalance', 20), (992, N'Clearing', 22)
GO
