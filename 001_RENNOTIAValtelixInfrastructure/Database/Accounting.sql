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
   Name NVARCHAR(200) NOT NULL
)
GO

CREATE TABLE TblTafzili (
   Code BIGINT NOT NULL PRIMARY KEY,
   Id NVARCHAR(50) NULL,
   Name NVARCHAR(200) NOT NULL,
   CodeMoain BIGINT NULL,
   CodeShobeh BIGINT NULL,
   CodeArz BIGINT NULL
)
GO
