-- Common.sql: the Common module's objects that the issue-22 routes read - the version list and its changes
-- (Common/VersionChange GetList and GetLastName), which live in ValtelixPlusExtDbApp.

-- The main menu's items and their add buttons (Common/MainMenu); the program writes an item's ID itself.
CREATE TABLE TblMenuItems (
   ID INT NOT NULL PRIMARY KEY,
   ParentID INT NULL,
   Caption NVARCHAR(200) NULL,
   IconId INT NULL,
   Href NVARCHAR(500) NULL,
   IsActive BIT NOT NULL DEFAULT 1,
   IsMobile BIT NOT NULL DEFAULT 0,
   OpenInTabPage BIT NULL,
   IsExpand BIT NOT NULL DEFAULT 0,
   IsMain BIT NOT NULL DEFAULT 0,
   IsHeader BIT NOT NULL DEFAULT 0,
   GhId NVARCHAR(100) NULL,
   GhIdByCode NVARCHAR(100) NULL,
   Height BIGINT NOT NULL DEFAULT 0,
   Width BIGINT NOT NULL DEFAULT 0,
   CloseAfterLoading BIT NOT NULL DEFAULT 0,
   DocumentTypeCode BIGINT NULL,
   DocumentTypeParentCode BIGINT NULL,
   SaleSystemCode BIGINT NULL,
   SaleSystemParentCode BIGINT NULL,
   MenuAppId SMALLINT NULL
)
GO
CREATE TABLE TblMenuAddButtons (
   ID INT IDENTITY(1,1) PRIMARY KEY,
   MenuID INT NOT NULL,
   Caption NVARCHAR(200) NULL,
   IconId INT NULL,
   Href NVARCHAR(500) NULL,
   IsActive BIT NOT NULL DEFAULT 1,
   OpenInTabPage BIT NULL,
   GhId NVARCHAR(100) NULL,
   GhIdByCode NVARCHAR(100) NULL,
   Height BIGINT NOT NULL DEFAULT 0,
   Width BIGINT NOT NULL DEFAULT 0
)
GO
-- A user's poll answers and their options (Common/Poll); the program writes an answer's Code itself.
CREATE TABLE NZ_Answer (
   Code INT NOT NULL PRIMARY KEY,
   NameUser NVARCHAR(100) NOT NULL,
   Tozihat NVARCHAR(MAX) NULL,
   RegDateTime NVARCHAR(30) NULL,
   CodeType TINYINT NOT NULL,
   IsSent BIT NOT NULL DEFAULT 0
)
GO
CREATE TABLE NZ_AnswerDetail (
   CodeAnswer INT NOT NULL,
   CodeQuestion INT NOT NULL,
   OptionSel TINYINT NOT NULL
)
GO
-- A date as its solar (Persian) calendar date, yyyy/mm/dd (a backup's name carries it).
CREATE FUNCTION dbo.FarsiDate (@Date DATETIME)
RETURNS NVARCHAR(10)
AS
BEGIN
   DECLARE @gy INT = YEAR(@Date), @gm INT = MONTH(@Date), @gd INT = DAY(@Date)
   DECLARE @gy2 INT = CASE WHEN @gm > 2 THEN @gy + 1 ELSE @gy END
   DECLARE @days INT = 355666 + 365 * @gy + (@gy2 + 3) / 4 - (@gy2 + 99) / 100 + (@gy2 + 399) / 400 + @gd
      + CASE @gm WHEN 1 THEN 0 WHEN 2 THEN 31 WHEN 3 THEN 59 WHEN 4 THEN 90 WHEN 5 THEN 120 WHEN 6 THEN 151
                 WHEN 7 THEN 181 WHEN 8 THEN 212 WHEN 9 THEN 243 WHEN 10 THEN 273 WHEN 11 THEN 304 ELSE 334 END
   DECLARE @jy INT = -1595 + 33 * (@days / 12053)
   SET @days = @days % 12053
   SET @jy = @jy + 4 * (@days / 1461)
   SET @days = @days % 1461
   IF @days > 365
   BEGIN
      SET @jy = @jy + (@days - 1) / 365
      SET @days = (@days - 1) % 365
   END
   DECLARE @jm INT = CASE WHEN @days < 186 THEN 1 + @days / 31 ELSE 7 + (@days - 186) / 30 END
   DECLARE @jd INT = 1 + CASE WHEN @days < 186 THEN @days % 31 ELSE (@days - 186) % 30 END
   RETURN CAST(@jy AS NVARCHAR(4)) + N'/' + RIGHT(N'0' + CAST(@jm AS NVARCHAR(2)), 2) + N'/' + RIGHT(N'0' + CAST(@jd AS NVARCHAR(2)), 2)
END
GO
-- The ext database's changes this database has run (Common/Database's pending changes): DoneState 1 done, 3 failed
-- with its error.
CREATE TABLE Gn_DbChanges (
   CodeChange INT NOT NULL,
   DoneState TINYINT NOT NULL,
   ErrorMessage NVARCHAR(MAX) NULL
)
GO
USE ValtelixPlusExtDbApp
GO
-- The country's cities with their provinces, the guilds and the tax office's countries (Common's combo lists).
CREATE TABLE Gn_Shahr (
   ShahrCode BIGINT NOT NULL PRIMARY KEY,

   Shahr NVARCHAR(100) NOT NULL,

   OstanCode INT NULL,

   Ostan NVARCHAR(100) NULL)
GO
CREATE TABLE Gn_Asnaf (
   Code BIGINT NOT NULL PRIMARY KEY,
   Name NVARCHAR(200) NOT NULL
)
GO
CREATE TABLE TaxCountry (
   Code BIGINT NOT NULL PRIMARY KEY,

   Name NVARCHAR(200) NOT NULL)
GO
CREATE TABLE Gn_Version (
   AppBuild NVARCHAR(50) NOT NULL PRIMARY KEY,
   CreateDate DATETIME NOT NULL
)
GO
-- The database changes the program's updates bring, for each database to run (Common/Database): Cmd the kind (CADC
-- add a column, CAAR a relation, CAAT a table, Esql commands, RObj a general change) with its parameters.
CREATE TABLE Gn_DbChanges (
   Code INT NOT NULL PRIMARY KEY,
   Cmd NVARCHAR(10) NOT NULL,
   Param1 NVARCHAR(MAX) NULL,
   Param2 NVARCHAR(MAX) NULL,
   Param3 NVARCHAR(MAX) NULL,
   Param4 NVARCHAR(MAX) NULL,
   Param5 NVARCHAR(MAX) NULL,
   Param6 NVARCHAR(MAX) NULL,
   IsActive BIT NOT NULL DEFAULT 1
)
GO
-- The version the ext database stands at: its latest version row.
CREATE VIEW V_ExtDbAppVer AS
SELECT TOP 1 AppBuild, DateA = CreateDate FROM Gn_Version ORDER BY CreateDate DESC
GO
-- One change of a version (VerA); Type 1 to 6 (added, fixed, improved, changed, security, removed), SubSystemCode the
-- ValtelixModule, PlatFormType 1 for the web program.
CREATE TABLE Gn_VersionChanges (
   Code INT NOT NULL PRIMARY KEY,
   Title NVARCHAR(MAX) NULL,
   Type INT NULL,
   VerA NVARCHAR(50) NOT NULL,
   SubSystemCode INT NULL,
   PlatFormType INT NULL
)
GO
