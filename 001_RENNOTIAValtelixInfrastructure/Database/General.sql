-- General.sql: the General module's objects that the issue-22 routes read - correspondents (TarafH and its view TarafHV,
-- joined by the user list, the document headers and the club invoice sender) and branches (GN_Shobeh, joined by the store list).

CREATE TABLE TarafH (
   Code BIGINT NOT NULL PRIMARY KEY,
   Name NVARCHAR(200) NULL,
   Famil NVARCHAR(200) NULL,
   Address NVARCHAR(500) NULL,
   MobileNo NVARCHAR(50) NULL,
   CodeMelli NVARCHAR(20) NULL,
   Tozihat NVARCHAR(MAX) NULL,
   IsActive BIT NULL,
   BirthDate NVARCHAR(10) NULL,
   CountryCode INT NULL,
   CodePosti NVARCHAR(20) NULL,
   TelPhone NVARCHAR(50) NULL,
   Email NVARCHAR(200) NULL,
   CityCode INT NULL,
   Hesab_No BIGINT NULL
)
GO

CREATE TABLE GN_Shobeh (
   Code BIGINT NOT NULL PRIMARY KEY,
   Name NVARCHAR(200) NOT NULL
)
GO

-- Correspondents with their full name (name and family name).
CREATE VIEW TarafHV
AS
SELECT
   Code,
   Name,
   Famil,
   FullNameFamil = LTRIM(RTRIM(ISNULL(Name, N'') + N' ' + ISNULL(Famil, N''))),
   Address,
   MobileNo,
   CodeMelli,
   Tozihat,
   IsActive,
   BirthDate,
   CountryCode,
   CodePosti,
   TelPhone,
   Email,
   CityCode,
   Hesab_No
FROM TarafH
GO
