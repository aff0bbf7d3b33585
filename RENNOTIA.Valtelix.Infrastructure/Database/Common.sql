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
   RETURN dbo.Fn_Gn_GetDate10(@Date)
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
-- The polls the cloud service sends (Common/Poll, SyncPollCommand): a poll and its dates, its questions with up to six
-- options, and its order for a lock (Sh1Id) over a period; a poll is offered while today falls within AzDate..TaDate.
CREATE TABLE Nz_PollTypes (
   Code TINYINT NOT NULL PRIMARY KEY,
   Name NVARCHAR(200) NULL,
   Az_Date DATETIME NULL,
   Ta_Date DATETIME NULL,
   IsActive BIT NOT NULL DEFAULT 1,
   Description NVARCHAR(MAX) NULL
)
GO
CREATE TABLE Nz_PollQuestions (
   Code INT NOT NULL PRIMARY KEY,
   Name NVARCHAR(MAX) NULL,
   Radif TINYINT NULL,
   CodeType TINYINT NOT NULL,
   Descr NVARCHAR(MAX) NULL,
   Options1 NVARCHAR(500) NULL,
   Options2 NVARCHAR(500) NULL,
   Options3 NVARCHAR(500) NULL,
   Options4 NVARCHAR(500) NULL,
   Options5 NVARCHAR(500) NULL,
   Options6 NVARCHAR(500) NULL
)
GO
CREATE TABLE Nz_PollOrder (
   Code INT NOT NULL PRIMARY KEY,
   Sh1Id NVARCHAR(100) NOT NULL,
   CodeType TINYINT NOT NULL,
   AzDate DATETIME NULL,
   TaDate DATETIME NULL,
   IsActive BIT NOT NULL DEFAULT 1
)
GO
