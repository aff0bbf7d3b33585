-- Shared.sql: what every module shares - users and their roles and branches, the log table and its procedure, key values,
-- fiscal years, currencies and their rates, company info; then, in ValtelixPlusExtDbApp, web sessions and the lock tables.

CREATE TABLE LUsers (
   UserCode INT NOT NULL PRIMARY KEY,
   UserName NVARCHAR(100) NOT NULL,
   PassWord NVARCHAR(200) NULL,
   Reg_DateM DATETIME NULL,
   Tozihat NVARCHAR(MAX) NULL,
   IsAdminUser BIT NOT NULL DEFAULT 0,
   IsActiveUser BIT NOT NULL DEFAULT 1,
   UserTelNo NVARCHAR(50) NULL,
   CodeTarafH BIGINT NULL,
   UserEmail NVARCHAR(200) NULL,
   UserMobile NVARCHAR(50) NULL,
   FourceChangePass BIT NOT NULL DEFAULT 0,
   IsRabetGheyas BIT NOT NULL DEFAULT 0,
   PicThumb VARBINARY(MAX) NULL,
   UserSign VARBINARY(MAX) NULL,
   WebUserId BIGINT NULL,
   AccessKey UNIQUEIDENTIFIER NULL,
   -- Domain.Enums.User.State: Active = 1. The insert does not set it, and the user lists keep State = 1 only.
   State INT NOT NULL DEFAULT 1
)
GO
CREATE TABLE Gn_Rols (
   Code BIGINT NOT NULL PRIMARY KEY,
   Name NVARCHAR(200) NOT NULL,
   Tozihat NVARCHAR(MAX) NULL,
   IsActive BIT NOT NULL DEFAULT 1,
   IsWebRol BIT NULL
)
GO
CREATE TABLE Gn_RolsUsers (
   CodeRols BIGINT NOT NULL,
   CodeUser INT NOT NULL,
   PRIMARY KEY (CodeRols, CodeUser)
)
GO
CREATE TABLE Gn_ShobehUsers (
   CodeShobeh BIGINT NOT NULL,
   CodeUser INT NOT NULL,
   IsDefault BIT NULL,
   PRIMARY KEY (CodeShobeh, CodeUser)
)
GO
CREATE TABLE Gn_LogSystem (
   CodeRiz INT IDENTITY(1,1) PRIMARY KEY,
   TblName NVARCHAR(200) NULL,
   KeyName NVARCHAR(200) NULL,
   KeyValue_Old NVARCHAR(MAX) NULL,
   KeyValue_New NVARCHAR(MAX) NULL,
   Modify_Date NVARCHAR(10) NULL,
   Modify_Time VARCHAR(12) NULL,
   Modify_DateM DATETIME NULL,
   User_Code INT NULL,
   NameAmaliat NVARCHAR(50) NULL,
   Sended BIT NULL,
   ComputerName NVARCHAR(100) NULL,
   CodeGeneration INT NULL,
   CodeShobeh BIGINT NULL,
   TozihatLog NVARCHAR(MAX) NULL,
   ParentKeyValue NVARCHAR(200) NULL,
   FieldName NVARCHAR(200) NULL
)
GO
CREATE TABLE KeyValue (
   Key_ NVARCHAR(100) NOT NULL,
   Value_ NVARCHAR(MAX) NULL,
   Tozihat NVARCHAR(100) NOT NULL,
   PRIMARY KEY (Key_, Tozihat)
)
GO
CREATE TABLE HS_SalMali (
   Code SMALLINT NOT NULL PRIMARY KEY,
   Tozihat NVARCHAR(200) NOT NULL,
   Start_DateM DATETIME NOT NULL,
   End_DateM DATETIME NOT NULL,
   Start_Date NVARCHAR(10) NULL,
   End_Date NVARCHAR(10) NULL,
   IsActive BIT NOT NULL DEFAULT 1
)
GO
CREATE TABLE HS_Arzha (
   Code BIGINT NOT NULL PRIMARY KEY,
   Name NVARCHAR(100) NOT NULL,
   IsBase_currency BIT NULL,
   DecimalCount INT NULL,
   Tozihat NVARCHAR(MAX) NULL,
   TaxEquivalentCode NVARCHAR(20) NULL
)
GO
CREATE TABLE HS_ArzPrices (
   Id INT IDENTITY(1,1) PRIMARY KEY,
   CodeArz BIGINT NOT NULL,
   PriceInReal DECIMAL(28, 6) NOT NULL,
   AzDateTime DATETIME NOT NULL,
   TaTime NVARCHAR(8) NULL,
   Tozihat NVARCHAR(MAX) NULL
)
GO
CREATE TABLE Gn_CompanyInfo (
   Name NVARCHAR(200) NULL,
   CompanyName NVARCHAR(200) NULL,
   Tozihat NVARCHAR(MAX) NULL,
   EmailSherkat NVARCHAR(200) NULL,
   TelSherkat NVARCHAR(50) NULL,
   AddressSherkat NVARCHAR(500) NULL,
   URL NVARCHAR(200) NULL,
   PostalCode NVARCHAR(20) NULL,
   CodeEghtesadi NVARCHAR(50) NULL,
   IsHaghighi BIT NULL,
   CodeMelli NVARCHAR(20) NULL,
   WebUserName NVARCHAR(50) NULL,
   LogoImage VARBINARY(MAX) NULL,
   Stamp VARBINARY(MAX) NULL
)
GO
-- The Persian (solar hijri) date of a datetime as yyyy/MM/dd, the form GetSystemDate writes.
CREATE FUNCTION Fn_Gn_GetDate10 (@Date DATETIME)
RETURNS NVARCHAR(10)
AS
BEGIN
   IF @Date IS NULL
      RETURN NULL

   DECLARE @gy INT = YEAR(@Date)
   DECLARE @gm INT = MONTH(@Date)
   DECLARE @gd INT = DAY(@Date)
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
   DECLARE @jm INT
   DECLARE @jd INT
   IF @days < 186
   BEGIN
      SET @jm = 1 + @days / 31
      SET @jd = 1 + @days % 31
   END
   ELSE
   BEGIN
      SET @jm = 7 + (@days - 186) / 30
      SET @jd = 1 + (@days - 186) % 30
   END

   RETURN CAST(@jy AS NVARCHAR(4)) + N'/' + RIGHT(N'0' + CAST(@jm AS NVARCHAR(2)), 2) + N'/' + RIGHT(N'0' + CAST(@jd AS NVARCHAR(2)), 2)
END
GO
-- A setting's value by its key and section (KeyValue.Tozihat holds the section: Public, a user code, ...).
CREATE FUNCTION Fn_Gn_GetKeyValue (@Key NVARCHAR(100), @Section NVARCHAR(100))
RETURNS NVARCHAR(MAX)
AS
BEGIN
   RETURN (SELECT TOP 1 Value_ FROM KeyValue WHERE Key_ = @Key AND Tozihat = @Section)
END
GO
-- One log row, called with 17 positional arguments (GenericRepository.InsertGeneralLogAsync); the arguments sent as NULL
-- are taken as the optional columns, and the 16th, always NULL, is not stored.
CREATE PROCEDURE Sp_Gn_InsertLog
   @TblName NVARCHAR(200),
   @KeyName NVARCHAR(200),
   @KeyValue_Old NVARCHAR(MAX),
   @KeyValue_New NVARCHAR(MAX),
   @Modify_Date NVARCHAR(10),
   @Modify_Time VARCHAR(12),
   @User_Code INT,
   @NameAmaliat NVARCHAR(50),
   @Sended BIT,
   @ParentKeyValue NVARCHAR(200),
   @FieldName NVARCHAR(200),
   @ComputerName NVARCHAR(100),
   @CodeGeneration INT,
   @CodeShobeh BIGINT,
   @Modify_DateM DATETIME,
   @Unused NVARCHAR(MAX),
   @TozihatLog NVARCHAR(MAX)
AS
BEGIN
   INSERT INTO Gn_LogSystem (
      TblName, KeyName, KeyValue_Old, KeyValue_New, Modify_Date, Modify_Time, Modify_DateM, User_Code, NameAmaliat,
      Sended, ComputerName, CodeGeneration, CodeShobeh, TozihatLog, ParentKeyValue, FieldName)
   VALUES (
      @TblName, @KeyName, @KeyValue_Old, @KeyValue_New, @Modify_Date, @Modify_Time, ISNULL(@Modify_DateM, GETDATE()), @User_Code, @NameAmaliat,
      @Sended, @ComputerName, @CodeGeneration, @CodeShobeh, @TozihatLog, @ParentKeyValue, @FieldName)
END
GO
USE ValtelixPlusExtDbApp
GO
-- A web session as the login writes it (WebSessionRepository, AutoLoginCommand); Token holds the coded login info.
CREATE TABLE Gn_WebSessions (
   SessionId CHAR(32) NOT NULL PRIMARY KEY,
   UserCode INT NOT NULL,
   UserName NVARCHAR(100) NULL,
   FirstRqTime DATETIME NULL,
   LastRqTime DATETIME NULL,
   IsActive BIT NOT NULL DEFAULT 1,
   ClinetIp NVARCHAR(50) NULL,
   Token NVARCHAR(MAX) NULL,
   DbName NVARCHAR(128) NULL,
   DeviceName NVARCHAR(100) NULL,
   CompanyName NVARCHAR(200) NULL,
   LsSerial NVARCHAR(50) NULL,
   LoginByToken BIT NULL,
   IsAdminUsr BIT NULL,
   UserPosts VARCHAR(50) NULL
)
GO
-- Lock header (LockRepository); its fields are stored coded.
CREATE TABLE Sh1 (
   Id NVARCHAR(450) NOT NULL PRIMARY KEY,
   A NVARCHAR(MAX) NULL,
   B NVARCHAR(MAX) NULL,
   C NVARCHAR(MAX) NULL,
   D NVARCHAR(MAX) NULL,
   E NVARCHAR(MAX) NULL,
   F NVARCHAR(MAX) NULL,
   G NVARCHAR(MAX) NULL,
   H NVARCHAR(MAX) NULL,
   I NVARCHAR(MAX) NULL,
   J NVARCHAR(MAX) NULL,
   K NVARCHAR(MAX) NULL,
   L NVARCHAR(MAX) NULL,
   M NVARCHAR(MAX) NULL,
   N NVARCHAR(MAX) NULL,
   O NVARCHAR(MAX) NULL,
   Z NVARCHAR(MAX) NULL
)
GO
-- Lock items (technical codes and quantities), keyed by the lock serial in A; Id is MAX + 1 set by the insert.
CREATE TABLE Sh2 (
   Id INT NOT NULL PRIMARY KEY,
   A NVARCHAR(450) NULL,
   B NVARCHAR(MAX) NULL,
   C NVARCHAR(MAX) NULL,
   D NVARCHAR(MAX) NULL,
   E NVARCHAR(MAX) NULL,
   F NVARCHAR(MAX) NULL,
   Z NVARCHAR(MAX) NULL
)
GO
-- Names of the lock's technical codes (LockRepository.GetLockDetailNameAsync).
CREATE TABLE Gn_Sys2 (
   c INT NOT NULL PRIMARY KEY,
   A NVARCHAR(MAX) NULL
)
GO
