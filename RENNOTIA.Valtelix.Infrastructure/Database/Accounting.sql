-- Accounting.sql: the Accounting module's objects - chart of accounts (groups, ledgers, subsidiaries, detail groups and detail accounts),
-- documents and their articles, standard descriptions, coding lengths, commercial books, bank statements, and the module's routines.

CREATE TABLE TblSanad (
   Code BIGINT NOT NULL,
   SalMali SMALLINT NOT NULL,
   AutoCode BIGINT NULL,
   DailyCode BIGINT NULL,
   AtfCode BIGINT NULL,
   FariiCode NVARCHAR(50) NULL,
   Doc_name NVARCHAR(MAX) NULL,
   Doc_Date NVARCHAR(10) NULL,
   Doc_DateM DATETIME NULL,
   Reg_DateM DATETIME NULL,
   Gatee BIT NULL,
   IsSanadUpdated BIT NOT NULL DEFAULT 0,
   SaderKonandeh NVARCHAR(100) NULL,
   TaiidKonandeh NVARCHAR(100) NULL,
   Tozihat NVARCHAR(MAX) NULL,
   SystemSanad NVARCHAR(20) NULL,
   CodeSanadType INT NULL,
   CodeOwnerShobeh BIGINT NULL,
   CodeSanadMarja BIGINT NULL,
   PRIMARY KEY (SalMali, Code)
)
GO
CREATE TABLE NoteSanad (
   Code BIGINT NOT NULL,
   SalMali SMALLINT NOT NULL,
   AutoCode BIGINT NULL,
   DailyCode BIGINT NULL,
   AtfCode BIGINT NULL,
   FariiCode NVARCHAR(50) NULL,
   Doc_name NVARCHAR(MAX) NULL,
   Doc_Date NVARCHAR(10) NULL,
   Doc_DateM DATETIME NULL,
   Reg_DateM DATETIME NULL,
   Gatee BIT NULL,
   IsSanadUpdated BIT NOT NULL DEFAULT 0,
   SaderKonandeh NVARCHAR(100) NULL,
   TaiidKonandeh NVARCHAR(100) NULL,
   Tozihat NVARCHAR(MAX) NULL,
   SystemSanad NVARCHAR(20) NULL,
   CodeSanadType INT NULL,
   CodeOwnerShobeh BIGINT NULL,
   CodeSanadMarja BIGINT NULL,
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
-- The detail accounts with their group (a subsidiary row) and the ledger and level the group stands under.
CREATE VIEW VTblTafzili AS
SELECT Tf.Code, Tf.Id, Tf.Name, Tf.LatinName, Tf.State, Tf.CodeShobeh, Tf.CodeMoain, NameMoain = Mo.Name, Mo.CodeKol, Kol_State = Ko.State
FROM TblTafzili Tf
INNER JOIN Tblmoain Mo ON Mo.Code = Tf.CodeMoain
INNER JOIN Tblkol Ko ON Ko.Code = Mo.CodeKol
GO
-- The detail accounts a subsidiary account takes: those of the detail groups linked to it.
CREATE VIEW VTblTafzili_MoainLink AS
SELECT Tf.Code, Moain_No = Sh.CodeMoain
FROM TblTafzili Tf
INNER JOIN TblMoainShenavar Sh ON Sh.CodeShenavar = Tf.CodeMoain
GO
-- The floating groups a subsidiary account can be linked to (TblMoainShenavar), one view a level: detail (21), cost
-- center (20) and project (22) groups.
CREATE VIEW VtblMoain_Shenavar AS
SELECT Code, Name FROM VTblMoain WHERE Ko_State = 21
GO
CREATE VIEW VTblMoain_MHazineh AS
SELECT Code, Name FROM VTblMoain WHERE Ko_State = 20
GO
CREATE VIEW VTblMoain_Project AS
SELECT Code, Name FROM VTblMoain WHERE Ko_State = 22
GO
-- The ledger accounts the detail levels' groups stand under (DetailAccountGroupDefaultAccounts), State being the level
-- (DetailAccountLevel: Detail 21, CostCenter 20, Project 22).
INSERT INTO Tblkol (Code, Name, State) VALUES (990, N'DetailBalance', 21), (991, N'SubsidiaryBalance', 20), (992, N'Clearing', 22)
GO
CREATE TABLE TblDetail (
   Code BIGINT IDENTITY(1,1) NOT NULL PRIMARY KEY,

   SalMali SMALLINT NOT NULL,

   Sanad_No BIGINT NOT NULL,

   Radif INT NULL,

   Moain_No BIGINT NULL,

   Hasab_No BIGINT NULL,

   MHazineh_No BIGINT NULL,

   Project_No BIGINT NULL,

   Summery NVARCHAR(MAX) NULL,

   Badahkar DECIMAL(28, 6) NULL DEFAULT 0,

   Bastankar DECIMAL(28, 6) NULL DEFAULT 0,

   ChkNo NVARCHAR(50) NULL,

   ActiveDate NVARCHAR(10) NULL,

   TempField1 NVARCHAR(100) NULL,

   TempField2 NVARCHAR(100) NULL,

   CodeArz BIGINT NULL,

   DebitCurrency DECIMAL(28, 6) NOT NULL DEFAULT 0,

   CreditCurrency DECIMAL(28, 6) NOT NULL DEFAULT 0)
GO
CREATE TABLE NoteDetail (
   Code BIGINT IDENTITY(1,1) NOT NULL PRIMARY KEY,
   SalMali SMALLINT NOT NULL,
   Sanad_No BIGINT NOT NULL,
   Radif INT NULL,
   Moain_No BIGINT NULL,
   Hasab_No BIGINT NULL,
   MHazineh_No BIGINT NULL,
   Project_No BIGINT NULL,
   Summery NVARCHAR(MAX) NULL,
   Badahkar DECIMAL(28, 6) NOT NULL DEFAULT 0,
   Bastankar DECIMAL(28, 6) NOT NULL DEFAULT 0,
   ChkNo NVARCHAR(50) NULL,
   ActiveDate NVARCHAR(10) NULL,
   TempField1 NVARCHAR(100) NULL,
   TempField2 NVARCHAR(100) NULL,
   CodeArz BIGINT NULL,
   DebitCurrency DECIMAL(28, 6) NOT NULL DEFAULT 0,
   CreditCurrency DECIMAL(28, 6) NOT NULL DEFAULT 0
)
GO
-- The documents' attachments (read with the document; stands nowhere else yet).
CREATE TABLE Gn_Attachs (
   Id BIGINT IDENTITY(1,1) NOT NULL PRIMARY KEY,

   GroupName NVARCHAR(50) NULL,

   SanadKey NVARCHAR(100) NULL,

   DateAttach DATETIME NULL,

   Caption NVARCHAR(200) NULL,

   FileName NVARCHAR(260) NULL,

   AttachData VARBINARY(MAX) NULL)
GO
-- The recycle bin: a deleted document kept as JSON (ImageL1) under its module (GroupName) and "number;fiscal year" key
-- (KeyValues), so it can be recovered; RecycleRepository writes Code (MAX + 1) and the time of deletion itself.
CREATE TABLE Gn_Recycle_Bin (
   Code BIGINT NOT NULL PRIMARY KEY,
   GroupName NVARCHAR(50) NULL,
   RecycleDateM DATETIME NULL,
   KeyValues NVARCHAR(100) NULL,
   UserName NVARCHAR(100) NULL,
   DocumentDate DATETIME NULL,
   Codeshobeh BIGINT NULL,
   ImageL1 VARBINARY(MAX) NULL
)
GO
CREATE TABLE Hs_CommercialBook (
   Code INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
   FromDate NVARCHAR(10) NULL,
   ToDate NVARCHAR(10) NULL,
   TrackingNo NVARCHAR(50) NULL,
   Description NVARCHAR(MAX) NULL,
   GroupedBy INT NULL,
   XlsData VARBINARY(MAX) NULL,
   IsUpdated BIT NULL
)
GO
-- Bank statements (reconciliation): the statement, its lines and the statement file templates.
CREATE TABLE Hs_ConfilictBank (
   Code BIGINT NOT NULL PRIMARY KEY,
   Tafsil_bank BIGINT NULL,
   Code_Moain BIGINT NULL,
   Start_DateM DATETIME NULL,
   Reg_DateM DATETIME NULL,
   Mandeh_Last DECIMAL(28, 6) NULL,
   IsOnlyFile BIT NULL,
   OrderDesc BIT NULL,
   PatternCode BIGINT NULL,
   Webservices_Url NVARCHAR(500) NULL
)
GO
CREATE TABLE Hs_confilict_Riz (
   CodeRiz BIGINT NOT NULL PRIMARY KEY,
   Confilictbank_ref BIGINT NOT NULL,
   Radif INT NULL,
   Summery NVARCHAR(MAX) NULL,
   Debit DECIMAL(28, 6) NULL,
   Credit DECIMAL(28, 6) NULL,
   Mandeh DECIMAL(28, 6) NULL,
   CodePeigiri NVARCHAR(50) NULL,
   DatePeigiriM DATETIME NULL,
   Description NVARCHAR(MAX) NULL
)
GO
CREATE TABLE Hs_ConfilictBank_Patern (
   Code BIGINT NOT NULL PRIMARY KEY,
   Name NVARCHAR(200) NULL
)
GO
CREATE TABLE HS_SanadTypes (
   Code INT NOT NULL PRIMARY KEY,
   Name NVARCHAR(100) NOT NULL
)
GO
CREATE TABLE Hs_sanadMarja (
   Code BIGINT NOT NULL PRIMARY KEY,
   CodeSanad BIGINT NULL,
   Summery NVARCHAR(MAX) NULL,
   Salmali SMALLINT NOT NULL,
   Doc_date NVARCHAR(10) NULL,
   Reg_date NVARCHAR(10) NULL,
   Doc_datem DATETIME NULL,
   Reg_datem DATETIME NULL,
   CodeSanadType INT NULL,
   DailyCode BIGINT NULL,
   IsSanadUpdated BIT NOT NULL DEFAULT 0,
   SystemSanad NVARCHAR(20) NULL
)
GO
CREATE TABLE Hs_LinkConfilict (
   Link_Daftar BIGINT NULL,
   Link_list BIGINT NULL,
   DateLinkM DATETIME NULL,
   CodeLink BIGINT NULL
)
GO
CREATE TABLE Hs_ArtiklPassed (
   ArtiklBed BIGINT NOT NULL,
   ArtiklBes BIGINT NOT NULL,
   MablaghPass DECIMAL(28, 6) NOT NULL
)
GO
CREATE TABLE Th_TarafHGroups (
   Code BIGINT NOT NULL PRIMARY KEY,


   Name NVARCHAR(200) NULL,


   Tozihat NVARCHAR(MAX) NULL,


   IsAllUserCredit BIT NULL)
GO
-- The articles with their document's date and reference document.
CREATE VIEW VTblDetail AS
SELECT Dt.*, Sn.Doc_DateM, Sn.CodeSanadMarja
FROM TblDetail Dt
INNER JOIN TblSanad Sn ON Sn.Code = Dt.Sanad_No AND Sn.SalMali = Dt.SalMali
GO
CREATE VIEW V_NoteDetail AS
SELECT * FROM NoteDetail
GO
-- The articles of the documents with their header and the ledger and group of their subsidiary account.
CREATE VIEW V_Hs_Artikl AS
SELECT
   Dt.Code, Dt.SalMali, Dt.Sanad_No, Dt.Radif, Dt.Moain_No, Dt.Hasab_No, Dt.MHazineh_No, Dt.Project_No,
   Dt.Summery, Dt.Badahkar, Dt.Bastankar, Dt.CodeArz, Dt.DebitCurrency, Dt.CreditCurrency,
   Sn.Doc_DateM, Sn.Gatee, Sn.IsSanadUpdated, Sn.CodeSanadType, Sn.SystemSanad, Sn.CodeOwnerShobeh,
   Mo.CodeKol, Ko.Code_Group, Kol_State = Ko.State
FROM TblDetail Dt
INNER JOIN TblSanad Sn ON Sn.Code = Dt.Sanad_No AND Sn.SalMali = Dt.SalMali
INNER JOIN Tblmoain Mo ON Mo.Code = Dt.Moain_No
INNER JOIN Tblkol Ko ON Ko.Code = Mo.CodeKol
GO
-- A document header, in TblSanad or (by @TableName) NoteSanad. @SystemSanad is the issuer system's name or number.
CREATE PROCEDURE Sp_Hs_InsertSanad
   @Code BIGINT,
   @SalMali SMALLINT,
   @Doc_name NVARCHAR(MAX),
   @Doc_DateM DATETIME,
   @Reg_DateM DATETIME,
   @Gatee BIT,
   @FariiCode NVARCHAR(50),
   @AtfCode BIGINT,
   @SaderKonandeh NVARCHAR(100),
   @TaiidKonandeh NVARCHAR(100),
   @Tozihat NVARCHAR(MAX),
   @SystemSanad NVARCHAR(20),
   @DailyCode BIGINT,
   @CodeSanadType INT,
   @CodeOwnerShobeh BIGINT,
   @TableName NVARCHAR(50)
AS
BEGIN
   DECLARE @System NVARCHAR(20) = CASE CAST(@SystemSanad AS NVARCHAR(20))
      WHEN N'1' THEN N'Hesab' WHEN N'2' THEN N'Trs' WHEN N'3' THEN N'Anbar' WHEN N'4' THEN N'Hogug'
      WHEN N'5' THEN N'Sale' WHEN N'6' THEN N'Tolid' WHEN N'7' THEN N'Amval'
      ELSE CAST(@SystemSanad AS NVARCHAR(20)) END
   IF @TableName = N'NoteSanad'
      INSERT INTO NoteSanad (Code, SalMali, Doc_name, Doc_Date, Doc_DateM, Reg_DateM, Gatee, IsSanadUpdated, FariiCode, AtfCode,
         SaderKonandeh, TaiidKonandeh, Tozihat, SystemSanad, DailyCode, CodeSanadType, CodeOwnerShobeh)
      VALUES (@Code, @SalMali, @Doc_name, dbo.GN_FN_FarsiDate(@Doc_DateM), @Doc_DateM, @Reg_DateM, 0, 0, @FariiCode, @AtfCode,
         @SaderKonandeh, @TaiidKonandeh, @Tozihat, @System, @DailyCode, @CodeSanadType, @CodeOwnerShobeh)
   ELSE
      INSERT INTO TblSanad (Code, SalMali, Doc_name, Doc_Date, Doc_DateM, Reg_DateM, Gatee, IsSanadUpdated, FariiCode, AtfCode,
         SaderKonandeh, TaiidKonandeh, Tozihat, SystemSanad, DailyCode, CodeSanadType, CodeOwnerShobeh)
      VALUES (@Code, @SalMali, @Doc_name, dbo.GN_FN_FarsiDate(@Doc_DateM), @Doc_DateM, @Reg_DateM, ISNULL(@Gatee, 0), 0, @FariiCode, @AtfCode,
         @SaderKonandeh, @TaiidKonandeh, @Tozihat, @System, @DailyCode, @CodeSanadType, @CodeOwnerShobeh)
END
GO
-- An article of a document. The callers fill the slots between @ActiveDate and @CodeArz that they don't use with '' or NULL;
-- @TempField1 and @TempField2 name the row of another system the article comes from.
CREATE PROCEDURE Sp_Hs_InsertNewTblDetail
   @SalMali SMALLINT,
   @Radif INT,
   @Moain_No BIGINT,
   @Hasab_No BIGINT,
   @MHazineh_No BIGINT,
   @Project_No BIGINT,
   @Sanad_No BIGINT,
   @Summery NVARCHAR(MAX),
   @Badahkar DECIMAL(28, 6),
   @Bastankar DECIMAL(28, 6),
   @ChkNo NVARCHAR(50),
   @ActiveDate NVARCHAR(10),
   @Unused1 NVARCHAR(50),
   @TempField1 NVARCHAR(100),
   @TempField2 NVARCHAR(100),
   @Unused2 NVARCHAR(50),
   @Unused3 NVARCHAR(50),
   @Unused4 NVARCHAR(50),
   @CodeArz BIGINT,
   @DebitCurrency DECIMAL(28, 6),
   @CreditCurrency DECIMAL(28, 6)
AS
BEGIN
   INSERT INTO TblDetail (SalMali, Radif, Moain_No, Hasab_No, MHazineh_No, Project_No, Sanad_No, Summery, Badahkar, Bastankar,
      ChkNo, ActiveDate, TempField1, TempField2, CodeArz, DebitCurrency, CreditCurrency)
   VALUES (@SalMali, @Radif, @Moain_No, @Hasab_No, @MHazineh_No, @Project_No, @Sanad_No, @Summery, ISNULL(@Badahkar, 0), ISNULL(@Bastankar, 0),
      @ChkNo, @ActiveDate, @TempField1, @TempField2, @CodeArz, ISNULL(@DebitCurrency, 0), ISNULL(@CreditCurrency, 0))
END
GO
-- An article of a note (draft) document, as Sp_Hs_InsertNewTblDetail.
CREATE PROCEDURE Sp_Hs_InsertNewNoteDetail
   @SalMali SMALLINT,
   @Radif INT,
   @Moain_No BIGINT,
   @Hasab_No BIGINT,
   @MHazineh_No BIGINT,
   @Project_No BIGINT,
   @Sanad_No BIGINT,
   @Summery NVARCHAR(MAX),
   @Badahkar DECIMAL(28, 6),
   @Bastankar DECIMAL(28, 6),
   @ChkNo NVARCHAR(50),
   @ActiveDate NVARCHAR(10),
   @Unused1 NVARCHAR(50),
   @TempField1 NVARCHAR(100),
   @TempField2 NVARCHAR(100),
   @Unused2 NVARCHAR(50),
   @Unused3 NVARCHAR(50),
   @Unused4 NVARCHAR(50),
   @CodeArz BIGINT,
   @DebitCurrency DECIMAL(28, 6),
   @CreditCurrency DECIMAL(28, 6)
AS
BEGIN
   INSERT INTO NoteDetail (SalMali, Radif, Moain_No, Hasab_No, MHazineh_No, Project_No, Sanad_No, Summery, Badahkar, Bastankar,
      ChkNo, ActiveDate, TempField1, TempField2, CodeArz, DebitCurrency, CreditCurrency)
   VALUES (@SalMali, @Radif, @Moain_No, @Hasab_No, @MHazineh_No, @Project_No, @Sanad_No, @Summery, ISNULL(@Badahkar, 0), ISNULL(@Bastankar, 0),
      @ChkNo, @ActiveDate, @TempField1, @TempField2, @CodeArz, ISNULL(@DebitCurrency, 0), ISNULL(@CreditCurrency, 0))
END
GO
-- Numbers the fiscal year's documents in date order (then by number) into AutoCode.
CREATE PROCEDURE Sp_Hs_SetHsSanadAutoCode
   @SalMali SMALLINT
AS
BEGIN
   UPDATE TblSanad
      SET AutoCode = (SELECT COUNT(*) FROM TblSanad S2
                      WHERE S2.SalMali = TblSanad.SalMali
                        AND (S2.Doc_DateM < TblSanad.Doc_DateM OR (S2.Doc_DateM = TblSanad.Doc_DateM AND S2.Code <= TblSanad.Code)))
    WHERE SalMali = @SalMali
END
GO
-- The document types (AccDocumentType).
INSERT INTO HS_SanadTypes (Code, Name) VALUES (1, N'Normal'), (2, N'Opening'), (3, N'Closing'), (4, N'End')
GO
