-- Treasury.sql: the Treasury module's objects - treasury documents (Trs_SanadS, Trs_Rizsanad), bank accounts and card
-- terminals (BANK, Gn_PosLog), capitalists and their types, cash flows, and the routines its repositories call.

CREATE TABLE Trs_SanadS (
   Code BIGINT NOT NULL,
   SalMali SMALLINT NOT NULL,
   CodeAtfSanad BIGINT NULL,
   Datem DATETIME NULL,
   Summery NVARCHAR(MAX) NULL,
   IssuerUserCode INT NULL,
   CodeHs_Sanad BIGINT NULL,
   Type TINYINT NULL,
   SubSystem TINYINT NULL,
   IsConfirmed BIT NULL,
   RegDate DATETIME NULL,
   PRIMARY KEY (SalMali, Code)
)
GO

CREATE TABLE Trs_Rizsanad (
   CodeRiz BIGINT NOT NULL PRIMARY KEY,
   CodeSanadS BIGINT NOT NULL,
   CodeLinkRiz BIGINT NULL,
   CodeNoeAmaliyat INT NULL,
   CodeBank BIGINT NULL,
   CodeSandog BIGINT NULL,
   CodeTarafHesab BIGINT NULL,
   CodeHazinehDaramad BIGINT NULL,
   CodeMoain BIGINT NULL,
   Tf4 BIGINT NULL,
   MHazineh BIGINT NULL,
   Project BIGINT NULL,
   Currency DECIMAL(28, 6) NULL,
   Mablagh DECIMAL(28, 6) NULL,
   CodeArz BIGINT NULL,
   ZaribArz DECIMAL(28, 6) NULL,
   Commission DECIMAL(28, 6) NULL,
   BaseCode BIGINT NULL,
   Code_Paygri NVARCHAR(100) NULL,
   Date_Paygri NVARCHAR(10) NULL,
   Sumery NVARCHAR(MAX) NULL,
   Code_Chek BIGINT NULL,
   CashFlowCode SMALLINT NULL
)
GO

-- Bank accounts (ParentCode NULL) and card terminals (ParentCode = the terminal's bank account) share one table.
CREATE TABLE BANK (
   Code BIGINT NOT NULL PRIMARY KEY,
   Name NVARCHAR(500) NOT NULL,
   IsActive BIT NULL,
   Tozihat NVARCHAR(200) NULL,
   Address NVARCHAR(200) NULL,
   HesabNaghdi BIGINT NULL,
   Moain_nagdi BIGINT NULL,
   Moain_Darjaryan BIGINT NULL,
   Moain_Pardakhtani BIGINT NULL,
   Moain_Tazmin BIGINT NULL,
   PosType INT NULL,
   PortName NVARCHAR(100) NULL,
   PortSpeed INT NULL,
   ParentCode BIGINT NULL,
   SerialNo NVARCHAR(100) NULL,
   TerminalID NVARCHAR(100) NULL,
   AcceptorID NVARCHAR(100) NULL,
   ServerIP NVARCHAR(100) NULL
)
GO

CREATE TABLE Gn_PosLog (
   Code BIGINT NOT NULL PRIMARY KEY,
   TransferDateTime NVARCHAR(30) NULL,
   Approve NVARCHAR(10) NULL,
   PAN NVARCHAR(50) NULL,
   TransAmount BIGINT NULL,
   TransRefNum NVARCHAR(100) NULL,
   TerminalId NVARCHAR(100) NULL,
   ErrorDescription NVARCHAR(MAX) NULL,
   CodePos BIGINT NULL
)
GO

CREATE TABLE KHZ_Noee_Tankhahdar (
   Code BIGINT NOT NULL PRIMARY KEY,
   Name NVARCHAR(255) NOT NULL
)
GO

CREATE TABLE KHZ_Tankhahdar (
   Code BIGINT NOT NULL PRIMARY KEY,
   Code_TarafH BIGINT NULL,
   Code_Noee BIGINT NULL,
   Name NVARCHAR(255) NULL,
   CodeMoain BIGINT NULL,
   CodeTafsil5 BIGINT NULL,
   CodeTafsil6 BIGINT NULL,
   IsActive BIT NULL,
   Tozihat NVARCHAR(MAX) NULL
)
GO

CREATE TABLE Khz_TankhahUser (
   CodeUser INT NOT NULL,
   CodeTankhahdar BIGINT NOT NULL,
   PRIMARY KEY (CodeTankhahdar, CodeUser)
)
GO

-- Type: Application.Enums.Treasury.CostIncomeCommandType (1 = payment, else receipt).
CREATE TABLE Trs_CashFlow (
   Code SMALLINT NOT NULL PRIMARY KEY,
   Name NVARCHAR(255) NOT NULL,
   SubsidiaryAccountCode BIGINT NULL,
   Type TINYINT NULL,
   IsActive BIT NULL
)
GO

-- Cost and income types: Id is the user's identifier (text, read through GetNumeric), Code the key the insert reads
-- through SCOPE_IDENTITY(); Type is Application.Enums.Treasury.CostIncomeCommandType (1 = cost, 2 = income).
CREATE TABLE Trs_Hazineh_Daramad (
   Code BIGINT IDENTITY(1,1) PRIMARY KEY,
   Id NVARCHAR(50) NULL,
   Name NVARCHAR(500) NOT NULL,
   CodeMoain BIGINT NULL,
   Type SMALLINT NOT NULL,
   CashFlowCode SMALLINT NULL
)
GO

-- Cheque books: the sheets AzNo..TaNo of a bank account's book; PrintForm names a report of group 'printchak'.
CREATE TABLE DASTACHAK (
   Code BIGINT NOT NULL PRIMARY KEY,
   Code_Bank BIGINT NOT NULL,
   AzNo BIGINT NOT NULL,
   TaNo BIGINT NOT NULL,
   Tozihat NVARCHAR(200) NULL,
   Name NVARCHAR(100) NOT NULL,
   PrintForm NVARCHAR(50) NULL
)
GO

CREATE TABLE CancelledChequeBookSheet (
   ChequeBookCode BIGINT NOT NULL,
   ChequeNumber BIGINT NOT NULL,
   Date DATETIME NULL,
   [User] INT NULL,
   PRIMARY KEY (ChequeBookCode, ChequeNumber)
)
GO

-- Cheques: chek_in 1 for a cheque received, 0 for one issued from a cheque book (Code_Dastachak).
CREATE TABLE CHAK (
   Code BIGINT NOT NULL PRIMARY KEY,
   chek_in BIT NOT NULL,
   Chk_No NVARCHAR(50) NULL,
   SayadId NVARCHAR(50) NULL,
   Date_VosulM DATETIME NULL,
   Code_TarafH BIGINT NULL,
   Code_Dastachak BIGINT NULL,
   CheckType TINYINT NULL,
   NameBank NVARCHAR(200) NULL,
   TelCheck NVARCHAR(50) NULL,
   ChkTozihat NVARCHAR(MAX) NULL,
   IsBounced BIT NULL,
   Mablagh DECIMAL(28, 6) NULL
)
GO

-- The Persian (solar) date of @Date as yyyy/MM/dd, as Fn_Gn_GetDate10 gives it.
CREATE FUNCTION GN_FN_FarsiDate (@Date DATETIME)
RETURNS NVARCHAR(10)
AS
BEGIN
   RETURN dbo.Fn_Gn_GetDate10(@Date)
END
GO

-- The time of day of @Date as HH:mm:ss.
CREATE FUNCTION GetTimeOf (@Date DATETIME)
RETURNS VARCHAR(8)
AS
BEGIN
   RETURN CONVERT(VARCHAR(8), @Date, 108)
END
GO

-- The digits of @Text in their order, all else left out ('CI-012a' gives '012').
CREATE FUNCTION GetNumeric (@Text NVARCHAR(MAX))
RETURNS NVARCHAR(MAX)
AS
BEGIN
   DECLARE @Result NVARCHAR(MAX) = ''
   DECLARE @i INT = 1
   WHILE @i <= LEN(@Text)
   BEGIN
      IF SUBSTRING(@Text, @i, 1) BETWEEN '0' AND '9'
         SET @Result = @Result + SUBSTRING(@Text, @i, 1)
      SET @i = @i + 1
   END
   RETURN @Result
END
GO

USE ValtelixPlusExtDbApp
GO

-- The program's system reports (RepGrp names the group, e.g. 'printchak' for cheque print forms; Lang NULL or 'Fa').
CREATE TABLE Gn_tblReports (
   Code INT NOT NULL PRIMARY KEY,
   RepName NVARCHAR(200) NOT NULL,
   RepGrp NVARCHAR(100) NULL,
   Lang NVARCHAR(10) NULL
)
GO
