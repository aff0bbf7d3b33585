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
-- Bank accounts (ParentCode NULL), card terminals (ParentCode = the terminal's bank account, PosType < 100) and wallets
-- (PosType >= 100) share one table.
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
   ServerIP NVARCHAR(100) NULL,
   MobileNo NVARCHAR(50) NULL,
   WalletKey NVARCHAR(MAX) NULL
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
-- A capitalist as the lists name it.
CREATE VIEW V_Khz_Tankhahdar
AS
SELECT
   Code,
   FullName = Name,
   IsActive
FROM KHZ_Tankhahdar
GO
-- Capital documents (a capitalist's expense documents) and their lines.
CREATE TABLE KHZ_SanadTankhah (
   Code BIGINT NOT NULL PRIMARY KEY,
   Code_Tankhah BIGINT NOT NULL,
   Date_SanadM DATETIME NULL,
   Tozihat NVARCHAR(MAX) NULL,
   User_Id INT NULL,
   State BIT NULL,
   SalMali SMALLINT NOT NULL,
   CodeUser BIGINT NULL,
   CodeHs_Sanad BIGINT NULL
)
GO
CREATE TABLE Khz_Riz_SanadTankhah (
   Code BIGINT NOT NULL PRIMARY KEY,
   Code_Sanad BIGINT NOT NULL,
   Mablagh DECIMAL(28, 6) NULL,
   Summery NVARCHAR(MAX) NULL,
   DatePeyGiriM DATETIME NULL,
   CodePeyGiri NVARCHAR(100) NULL,
   Radif INT NULL,
   CodeMoain BIGINT NULL,
   CodeTafsil4 BIGINT NULL,
   CodeProject BIGINT NULL,
   CodeMHazineh BIGINT NULL
)
GO
-- A capital document with its capitalist's accounts and the sum of its lines.
CREATE VIEW v_KHZ_SanadTankhah
AS
SELECT
   S.Code,
   S.SalMali,
   S.CodeUser,
   S.Tozihat,
   S.Date_SanadM,
   S.State,
   S.User_Id,
   S.CodeHs_Sanad,
   CodeTankhahDar = S.Code_Tankhah,
   T.Name,
   MoainTankhah = T.CodeMoain,
   NameMoainTankhah = Mo.Name,
   Th.Hesab_No,
   IdTf4 = Tf4.Id,
   Namef4 = Tf4.Name,
   Tafsil5Tankhah = T.CodeTafsil5,
   IDTf5 = Tf5.Id,
   Namef5 = Tf5.Name,
   Tafsil6Tankhah = T.CodeTafsil6,
   IDTf6 = Tf6.Id,
   Namef6 = Tf6.Name,
   Sum_Mablagh = (SELECT ISNULL(SUM(R.Mablagh), 0) FROM Khz_Riz_SanadTankhah R WHERE R.Code_Sanad = S.Code)
FROM KHZ_SanadTankhah S
LEFT JOIN KHZ_Tankhahdar T ON T.Code = S.Code_Tankhah
LEFT JOIN TarafHV Th ON Th.Code = T.Code_TarafH
LEFT JOIN Tblmoain Mo ON Mo.Code = T.CodeMoain
LEFT JOIN TblTafzili Tf4 ON Tf4.Code = Th.Hesab_No
LEFT JOIN TblTafzili Tf5 ON Tf5.Code = T.CodeTafsil5
LEFT JOIN TblTafzili Tf6 ON Tf6.Code = T.CodeTafsil6
GO
-- Fund transfer requests (State 0 when made); Id_SanadTrs is the treasury document made for the request.
CREATE TABLE Trs_DarkhastEnteghal (
   Code BIGINT NOT NULL PRIMARY KEY,
   State TINYINT NULL,
   Az_Sandog BIGINT NULL,
   Az_Bank BIGINT NULL,
   Az_TarafH BIGINT NULL,
   Az_Moain BIGINT NULL,
   Az_Project BIGINT NULL,
   Az_MarkazHazineh BIGINT NULL,
   Be_sandog BIGINT NULL,
   Be_bank BIGINT NULL,
   Be_TarafH BIGINT NULL,
   Be_Moain BIGINT NULL,
   Be_Project BIGINT NULL,
   Be_MarkazHazineh BIGINT NULL,
   DateRequest NVARCHAR(10) NULL,
   DateRequestM DATETIME NULL,
   SummeryRequest NVARCHAR(MAX) NULL,
   Mablagh DECIMAL(28, 6) NULL,
   Mablagh_Be DECIMAL(28, 6) NULL,
   CodeUserRequest INT NULL,
   ZaribArzBase DECIMAL(28, 6) NULL,
   Karmozd DECIMAL(28, 6) NULL,
   Id_SanadTrs BIGINT NULL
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
-- Card terminal settlements: the treasury line settled (CodeTrsRec) and the accounting document made for it.
CREATE TABLE Trs_TasviePos (
   CodeTrsRec BIGINT NOT NULL,
   SalMali SMALLINT NOT NULL,
   CodeHsSanad BIGINT NULL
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
USE ValtelixPlusExtDbApp
GO
