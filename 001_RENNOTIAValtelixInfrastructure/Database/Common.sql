-- Common.sql: the Common module's objects that the issue-22 routes read - the version list and its changes
-- (Common/VersionChange GetList and GetLastName), which live in ValtelixPlusExtDbApp.

USE ValtelixPlusExtDbApp
GO

CREATE TABLE Gn_Version (
   AppBuild NVARCHAR(50) NOT NULL PRIMARY KEY,
   CreateDate DATETIME NOT NULL
)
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
