-- General.sql: the General module's objects - correspondents (TarafH, TarafHV), branches (GN_Shobeh), role limits, the user
-- links a user delete clears, and the key-value procedure (Sp_KeyValue); the shared tables stand in Shared.sql. The shipped
-- reports stand in ValtelixPlusExtDbApp, the print spooler's tasks in AutoTasks.

CREATE TABLE TarafH (
   Code BIGINT NOT NULL PRIMARY KEY,
   Name NVARCHAR(200) NULL,
   Famil NVARCHAR(200) NULL,
   Address NVARCHAR(500) NULL,
   MobileNo NVARCHAR(50) NULL,
   CodeMelli NVARCHAR(20) NULL,
   Tozihat NVARCHAR(MAX) NULL,
   IsActive BIT NULL,
   Hesab_No BIGINT NULL,
   CodeGrp BIGINT NULL,
   Email NVARCHAR(200) NULL,
   BirthDate NVARCHAR(10) NULL,
   CountryCode INT NULL,
   CodePosti NVARCHAR(20) NULL,
   TelPhone NVARCHAR(50) NULL,
   CityCode INT NULL,
   CodeEgtesadi NVARCHAR(50) NULL,
   TelPhoneZarori NVARCHAR(50) NULL,
   Tel3 NVARCHAR(50) NULL,
   MobileNo2 NVARCHAR(50) NULL,
   HasPriceList1 BIT NULL,
   HasPriceList2 BIT NULL,
   HasPriceList3 BIT NULL,
   HasPriceList4 BIT NULL,
   HasPriceList5 BIT NULL,
   HasPriceList6 BIT NULL,
   IsHaghighi INT NULL,
   IsCustomer BIT NULL,
   IsPersonel BIT NULL,
   IsSupplier BIT NULL,
   IsSeller BIT NULL,
   moain_no BIGINT NULL,
   ShomareHesab NVARCHAR(100) NULL,
   PicThumb VARBINARY(MAX) NULL,
   Date_ NVARCHAR(10) NULL,
   ZoneCode INT NULL,
   Lat FLOAT NULL,
   Lng FLOAT NULL,
   ContactType INT NULL,
   noeetarafh INT NULL,
   Takhfif NVARCHAR(20) NULL,
   ShenaseBanki NVARCHAR(50) NULL,
   RegDate_Th NVARCHAR(10) NULL,
   Fname NVARCHAR(200) NULL
)
GO
-- The kinds of correspondent; a new correspondent takes the first.
CREATE TABLE NoeeTarafH (
   Code INT NOT NULL PRIMARY KEY,
   Name NVARCHAR(200) NULL
)
GO
CREATE TABLE GN_Shobeh (
   Code BIGINT NOT NULL PRIMARY KEY,
   Name NVARCHAR(200) NOT NULL,
   IsActive BIT NULL,
   CodeTafsil BIGINT NULL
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
   MobileNo2,
   CodeMelli,
   Tozihat,
   IsActive,
   BirthDate,
   CountryCode,
   CodePosti,
   CodeEgtesadi,
   Email,
   TelPhone,
   TelPhoneZarori,
   Tel3,
   HasPriceList1,
   HasPriceList2,
   HasPriceList3,
   HasPriceList4,
   HasPriceList5,
   HasPriceList6,
   IsHaghighi,
   IsCustomer,
   IsPersonel,
   IsSupplier,
   IsSeller,
   Hesab_No,
   CodeGrp,
   moain_no,
   CityCode,
   ShomareHesab,
   PicThumb,
   Date_,
   ZoneCode,
   Lat,
   Lng,
   ContactType
FROM TarafH
GO
-- The limits a role puts on its users: a whole form (ItemName '-1'), a button (TypeCode 3), a general access key (TypeCode 4).
CREATE TABLE Gn_RolLimits (
   CodeRol BIGINT NOT NULL,
   FormName NVARCHAR(200) NOT NULL,
   ItemName NVARCHAR(200) NOT NULL,
   TypeCode INT NULL
)
GO
CREATE TABLE Gn_AlarmSeen (
   CodeAlarm BIGINT NOT NULL,
   CodeUser INT NOT NULL
)
GO
CREATE TABLE Th_LinkTarafHGroupsUser (
   CodeGroup BIGINT NOT NULL,
   CodeUser INT NOT NULL
)
GO
-- The cash desks and petty-cash holders a user may work with; a user delete clears them.
CREATE TABLE Trs_SandoghUsers (
   CodeSandogh BIGINT NOT NULL,

   CodeUser INT NOT NULL)
GO
CREATE TABLE Khz_TankhahUser (
   CodeTankhahdar BIGINT NOT NULL,

   CodeUser INT NOT NULL)
GO
-- Writes a key's value in a section: the row is updated when it stands, else inserted.
CREATE PROCEDURE Sp_KeyValue
   @Key NVARCHAR(100),
   @Value NVARCHAR(MAX),
   @Section NVARCHAR(100)
AS
BEGIN
   IF EXISTS (SELECT 1 FROM KeyValue WHERE Key_ = @Key AND Tozihat = @Section)
      UPDATE KeyValue SET Value_ = @Value WHERE Key_ = @Key AND Tozihat = @Section
   ELSE
      INSERT INTO KeyValue (Key_, Value_, Tozihat) VALUES (@Key, @Value, @Section)
END
GO
-- Bulletins (announcements) shown to the users between two Persian dates.
CREATE TABLE Ed_Boltan (
   Code BIGINT NOT NULL PRIMARY KEY,
   Name NVARCHAR(200) NOT NULL,
   Body NVARCHAR(MAX) NULL,
   DateValidFrom NVARCHAR(10) NULL,
   DateValidTo NVARCHAR(10) NULL,
   TimeValidFrom NVARCHAR(8) NULL,
   TimeValidTo NVARCHAR(8) NULL,
   Active BIT NULL,
   WebLink NVARCHAR(500) NULL,
   DateCreate NVARCHAR(10) NULL,
   IconImage VARBINARY(MAX) NULL,
   AttCodes NVARCHAR(MAX) NULL,
   IsModal BIT NULL
)
GO
-- Alarms: the schedule of a user task (from/to date and time, cycle, week days, repeat), with its last run.
CREATE TABLE Gn_Alarm (
   Code BIGINT NOT NULL PRIMARY KEY,
   AzDate NVARCHAR(10) NULL,
   TaDate NVARCHAR(10) NULL,
   AzTime NVARCHAR(8) NULL,
   TaTime NVARCHAR(8) NULL,
   Every SMALLINT NULL,
   LimitStr NVARCHAR(50) NULL,
   AlarmType SMALLINT NULL,
   RetryCount SMALLINT NULL,
   RetryType SMALLINT NULL,
   SnoozeOnMH SMALLINT NULL,
   SnoozeEvery SMALLINT NULL,
   RegDate DATETIME NULL,
   Dismissed BIT NOT NULL DEFAULT 0,
   CodeUser INT NULL,
   LastSnoozeDate NVARCHAR(10) NULL,
   LastSnooze NVARCHAR(8) NULL,
   SnoozeCycle INT NULL
)
GO
-- Message templates (the SMS and e-mail texts a user task sends).
CREATE TABLE GN_SmsDefaults (
   Code BIGINT NOT NULL PRIMARY KEY,

   Title NVARCHAR(200) NULL,

   Message NVARCHAR(MAX) NULL,

   EventCode INT NULL)
GO
-- User tasks: what runs (a message, a report, an auto-print) when the trigger fires, on the schedule of its alarm.
CREATE TABLE Gn_TaskList (
   Code INT NOT NULL PRIMARY KEY,
   Name NVARCHAR(200) NULL,
   RegDate NVARCHAR(10) NULL,
   IsActive BIT NULL,
   TextTemplate BIGINT NULL,
   RunOn INT NULL,
   CodeAlarm BIGINT NULL,
   Dsc NVARCHAR(MAX) NULL,
   CndFieldL1 INT NULL,
   CndOpL1 INT NULL,
   CndValueL1 NVARCHAR(200) NULL,
   AndOr2 INT NULL,
   CndFieldL2 INT NULL,
   CndOpL2 INT NULL,
   CndValueL2 NVARCHAR(200) NULL,
   AndOr3 INT NULL,
   CndFieldL3 INT NULL,
   CndOpL3 INT NULL,
   CndValueL3 NVARCHAR(200) NULL,
   SendOnCount SMALLINT NULL,
   SendOnMinHour INT NULL,
   SendAfterBefor INT NULL,
   SendAfterDoc INT NULL,
   CodeType SMALLINT NULL,
   UserNotify BIGINT NULL,
   RunState SMALLINT NULL,
   PerHourMinute INT NULL,
   ActionType INT NULL,
   ReportCode NVARCHAR(50) NULL,
   ReportParameters NVARCHAR(MAX) NULL
)
GO
CREATE TABLE Gn_TaskList_Condition (
   Code INT NOT NULL PRIMARY KEY,
   TaskCode INT NOT NULL,
   FieldName NVARCHAR(200) NULL,
   FieldType INT NULL,
   Operator INT NULL,
   LogicalOperator INT NULL,
   OperandValue1 NVARCHAR(200) NULL,
   OperandValue2 NVARCHAR(200) NULL
)
GO
-- The e-mails waiting to be sent and the ones sent (with the last send error).
CREATE TABLE Gn_Email_Center (
   Code BIGINT NOT NULL PRIMARY KEY,
   MsgText NVARCHAR(MAX) NULL,
   EmailAddress NVARCHAR(200) NULL,
   ActiveDate NVARCHAR(10) NULL,
   ActiveTime NVARCHAR(8) NULL,
   RegDate NVARCHAR(10) NULL,
   RegTime NVARCHAR(8) NULL,
   ReportCode NVARCHAR(50) NULL,
   ReportParameters NVARCHAR(MAX) NULL,
   SendReciveDate NVARCHAR(10) NULL,
   SendReciveTime NVARCHAR(8) NULL,
   LastError NVARCHAR(MAX) NULL
)
GO
-- The SMS messages waiting to be sent and the ones sent, with the provider's answer.
CREATE TABLE Gn_SmsCenter (
   Code BIGINT NOT NULL PRIMARY KEY,
   TelNo NVARCHAR(50) NULL,
   ActiveDate NVARCHAR(10) NULL,
   ActiveTime NVARCHAR(8) NULL,
   SmsState INT NULL,
   RegDate NVARCHAR(10) NULL,
   RegTime NVARCHAR(8) NULL,
   MsgText NVARCHAR(MAX) NULL,
   Priority INT NULL,
   DeliveryState INT NULL,
   CodeSmsService INT NULL,
   SendReciveDate NVARCHAR(10) NULL,
   SendReciveTime NVARCHAR(8) NULL,
   LastError NVARCHAR(MAX) NULL,
   ReturnID NVARCHAR(100) NULL
)
GO
-- Correspondents by mobile number with their full name, as the SMS list shows the receiver.
CREATE VIEW V_TarafHesab
AS
SELECT
   Code,
   FullName = LTRIM(RTRIM(ISNULL(Name, N'') + N' ' + ISNULL(Famil, N''))),
   MobileNo
FROM TarafH
GO
-- The company's own reports (IsNew 1) and the system's printed forms, by group and language.
CREATE TABLE TblReports (
   Code INT NOT NULL,
   IsNew BIT NOT NULL DEFAULT 0,
   RepName NVARCHAR(200) NULL,
   RepGrp NVARCHAR(100) NULL,
   Lang NVARCHAR(5) NULL,
   PRIMARY KEY (Code, IsNew)
)
GO
-- A report group's datasets and the parameters they ask for.
CREATE TABLE Gn_ReportEntityDatasets (
   Code BIGINT NOT NULL PRIMARY KEY,
   CodeEntity BIGINT NOT NULL
)
GO
CREATE TABLE Gn_ReportDataSetParams (
   Code BIGINT NOT NULL PRIMARY KEY,
   CodeEntDatatSet BIGINT NOT NULL,
   CtrlName NVARCHAR(100) NULL,
   CtrlCaption NVARCHAR(200) NULL,
   DefSqlValue NVARCHAR(MAX) NULL,
   ListSql NVARCHAR(MAX) NULL,
   SystemId INT NULL,
   CtrlType NVARCHAR(50) NULL,
   Tozihat NVARCHAR(MAX) NULL,
   Radif INT NULL
)
GO
-- Auto-print settings: which report is printed on which printer, how many copies, for which hall or sale model and users.
CREATE TABLE Gn_AutoPrint (
   Code BIGINT IDENTITY(1,1) PRIMARY KEY,
   Name NVARCHAR(200) NULL,
   PrintType INT NULL,
   ReportCode NVARCHAR(50) NULL,
   PrinterName NVARCHAR(200) NULL,
   PrintCount INT NULL,
   InventoryCode INT NULL,
   HallCode INT NULL,
   SaleModelCode INT NULL,
   Tozihat NVARCHAR(MAX) NULL
)
GO
CREATE TABLE Gn_AutoPrintUsers (
   GnAutoPrintCode BIGINT NOT NULL,
   UserCode INT NOT NULL
)
GO
-- The print jobs queued for an auto-print setting: the invoice (IdFactor, CodeYear), the report's parameters and how often it was resent.
CREATE TABLE Gn_AutoPrintReports (
   Code INT IDENTITY(1,1) PRIMARY KEY,
   CodeAutoPrint INT NULL,
   Url NVARCHAR(500) NULL,
   ResendCount INT NULL,
   ReportParams NVARCHAR(MAX) NULL,
   DoneState INT NULL,
   SendDateTime DATETIME NULL,
   IdFactor INT NULL,
   CodeYear INT NULL
)
GO
USE ValtelixPlusExtDbApp
GO
-- The reports the program ships with, shared by every company.
CREATE TABLE Gn_tblReports (
   Code INT NOT NULL PRIMARY KEY,

   RepName NVARCHAR(200) NULL,

   RepGrp NVARCHAR(100) NULL,

   Lang NVARCHAR(5) NULL)
GO
CREATE TABLE Gn_ReportEntity (
   Code BIGINT NOT NULL PRIMARY KEY,
   ReportGroup NVARCHAR(100) NOT NULL
)
GO
CREATE TABLE Gn_ReportEntityDatasets (
   Code BIGINT NOT NULL PRIMARY KEY,
   CodeEntity BIGINT NOT NULL
)
GO
CREATE TABLE Gn_ReportDataSetParams (
   Code BIGINT NOT NULL PRIMARY KEY,
   CodeEntDatatSet BIGINT NOT NULL,
   CtrlName NVARCHAR(100) NULL,
   CtrlCaption NVARCHAR(200) NULL,
   DefSqlValue NVARCHAR(MAX) NULL,
   ListSql NVARCHAR(MAX) NULL,
   SystemId INT NULL,
   CtrlType NVARCHAR(50) NULL,
   Tozihat NVARCHAR(MAX) NULL,
   Radif INT NULL
)
GO
USE AutoTasks
GO
-- The print spooler's tasks, shared by the companies' databases (DataBaseName): each points at its print job (CodeRef).
CREATE TABLE Gn_AutoTasks (
   Code INT IDENTITY(1,1) PRIMARY KEY,
   SpoolerIp NVARCHAR(50) NULL,
   DataBaseName NVARCHAR(128) NULL,
   CodeRef INT NULL,
   SessionId NVARCHAR(50) NULL,
   ReportParams NVARCHAR(MAX) NULL,
   UserCode INT NULL,
   SendDateTime DATETIME NULL,
   DueDateTime DATETIME NULL,
   DoneState SMALLINT NULL
)
GO
