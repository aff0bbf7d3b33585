-- Restaurant.sql: the Restaurant module's objects - halls and their tables, menus, menu categories and their products, couriers,
-- points of sale, the orders that link a table, pager or delivery to an invoice, digital menu links, and the helper functions they call.

CREATE TABLE Res_MenuCategory (
   Code SMALLINT NOT NULL PRIMARY KEY,
   Name NVARCHAR(200) NOT NULL,
   IsActive BIT NOT NULL DEFAULT 1,
   Summary NVARCHAR(MAX) NULL,
   PicThumbName NVARCHAR(200) NULL,
   OrderNo INT NULL
)
GO
CREATE TABLE Res_MenuCategory_Product (
   MenuCategoryCode SMALLINT NOT NULL,
   ProductCode BIGINT NOT NULL,
   Color NVARCHAR(50) NULL,
   OrderNo INT NULL,
   PRIMARY KEY (MenuCategoryCode, ProductCode)
)
GO
-- An order; Type is the service (1 dine-in, 2 and 3 the others), InvoiceSerial and InvoiceFiscalYear its invoice.

-- An order; Type is the service (OrderingType: 1 hall, 2 take-away, 3 delivery), InvoiceSerial and InvoiceFiscalYear its invoice;
-- StartDate and EndDate when the table was taken and left.
CREATE TABLE Res_Ordering (
   Code BIGINT NOT NULL PRIMARY KEY,
   Type INT NULL,
   TableCode BIGINT NULL,
   GuestCount SMALLINT NULL,
   RegDate DATETIME NULL,
   StartDate DATETIME NULL,
   EndDate DATETIME NULL,
   IsReserve BIT NULL,
   ReserveCeremonyType NVARCHAR(200) NULL,
   InvoiceSerial BIGINT NULL,
   InvoiceFiscalYear SMALLINT NULL,
   DeliveryDateTime DATETIME NULL,
   DeliveryType TINYINT NULL,
   TakeAwayType TINYINT NULL,
   Summary NVARCHAR(MAX) NULL,
   TipAmount DECIMAL(28, 6) NULL,
   DeliveryLat FLOAT NULL,
   DeliveryLng FLOAT NULL,
   DeliveryCourierShareAmount DECIMAL(28, 6) NULL,
   DeliveryZoneCode SMALLINT NULL,
   Pager INT NULL,
   BaseCode BIGINT NULL
)
GO
CREATE TABLE Res_Hall (
   Code SMALLINT NOT NULL PRIMARY KEY,
   Name NVARCHAR(200) NOT NULL,
   IsActive BIT NOT NULL DEFAULT 1,
   Summary NVARCHAR(MAX) NULL
)
GO
-- A table of a hall, placed at X, Y on the hall plan.
CREATE TABLE Res_Hall_Table (
   Code SMALLINT NOT NULL PRIMARY KEY,
   HallCode SMALLINT NOT NULL,
   Name NVARCHAR(200) NOT NULL,
   Shape TINYINT NULL,
   IsVertical BIT NULL,
   ChairCount TINYINT NULL,
   X INT NULL,
   Y INT NULL
)
GO
CREATE TABLE Res_Hall_Menu (
   HallCode SMALLINT NOT NULL,
   MenuCode SMALLINT NOT NULL
)
GO
CREATE TABLE Res_LinkUserHall (
   UserCode INT NOT NULL,
   HallCode SMALLINT NOT NULL
)
GO
CREATE TABLE Res_Menu (
   Code SMALLINT NOT NULL PRIMARY KEY,
   Name NVARCHAR(200) NOT NULL,
   PriceListTypeCode SMALLINT NOT NULL,
   IsActive BIT NOT NULL DEFAULT 1,
   Summary NVARCHAR(MAX) NULL
)
GO
CREATE TABLE Res_Menu_MenuCategory (
   MenuCode SMALLINT NOT NULL,
   CategoryCode SMALLINT NOT NULL,
   PRIMARY KEY (MenuCode, CategoryCode)
)
GO
-- A courier, tied to a correspondent; Share is a percent when ShareIsPercent is set, else an amount.
CREATE TABLE Res_Courier (
   Code SMALLINT NOT NULL PRIMARY KEY,
   CorrespondentCode BIGINT NOT NULL,
   VehicleType TINYINT NULL,
   PlateNumber NVARCHAR(50) NULL,
   IsActive BIT NOT NULL DEFAULT 1,
   Summary NVARCHAR(MAX) NULL,
   MaxUnsettledAmount DECIMAL(28, 6) NULL,
   Share DECIMAL(28, 6) NOT NULL DEFAULT 0,
   ShareIsPercent BIT NOT NULL DEFAULT 0
)
GO
-- An invoice line handed to a courier.
CREATE TABLE Res_Courier_Transport (
   Code INT IDENTITY(1,1) PRIMARY KEY,
   CorrespondentCode BIGINT NOT NULL,
   InvoiceItemCode BIGINT NOT NULL,
   RegDate DATETIME NULL
)
GO
CREATE TABLE Res_Location (
   Code SMALLINT NOT NULL PRIMARY KEY,
   Name NVARCHAR(200) NOT NULL
)
GO
CREATE TABLE Khz_Sandogh (
   Code BIGINT NOT NULL PRIMARY KEY,

   NameMasul NVARCHAR(200) NULL,

   HesabNo BIGINT NULL,

   Tozihat NVARCHAR(MAX) NULL,

   Moain_Nagd BIGINT NULL,

   Moain_ChekNz BIGINT NULL,

   HesabChkBr BIGINT NULL,

   Moain_Tazmin BIGINT NULL,

   IsActive BIT NULL,

   CashDeskType TINYINT NULL,

   IsAllUserCredit BIT NULL)
GO
-- A point of sale; WareHouseCode its store, IsPosCash whether it takes POS payments.
CREATE TABLE Sl_PointOfSale (
   Code SMALLINT NOT NULL PRIMARY KEY,
   Name NVARCHAR(200) NOT NULL,
   LocationCode SMALLINT NULL,
   CashDeskCode BIGINT NULL,
   WareHouseCode BIGINT NULL,
   IsCash BIT NOT NULL DEFAULT 0,
   IsPosCash BIT NOT NULL DEFAULT 0,
   IsCheque BIT NOT NULL DEFAULT 0,
   IsWallet BIT NOT NULL DEFAULT 0,
   IsPaymentGateway BIT NOT NULL DEFAULT 0,
   IsDebit BIT NOT NULL DEFAULT 0,
   MaxCash DECIMAL(28, 6) NULL,
   MaxCheque DECIMAL(28, 6) NULL,
   Summary NVARCHAR(MAX) NULL,
   PrintInvoiceReportName NVARCHAR(200) NULL
)
GO
CREATE TABLE Sl_PointOfSale_User (
   PointOfSaleCode SMALLINT NOT NULL,
   UserCode INT NOT NULL
)
GO
CREATE TABLE Sl_PointOfSale_Pos (
   PointOfSaleCode SMALLINT NOT NULL,
   PosCashCode BIGINT NOT NULL
)
GO
CREATE TABLE Sl_PointOfSale_Wallet (
   PointOfSaleCode SMALLINT NOT NULL,
   WalletCode BIGINT NOT NULL
)
GO
CREATE TABLE Sl_ModifierHeader (
   Code SMALLINT NOT NULL PRIMARY KEY,

   Name NVARCHAR(200) NULL,

   IsAutoOpening BIT NOT NULL DEFAULT 0,

   IsMultipleSelectable BIT NULL,

   MinSelectCount INT NULL,

   MaxSelectCount INT NULL,

   Summary NVARCHAR(400) NULL)
GO
CREATE TABLE Sl_Product_Modifier (
   ProductCode BIGINT NOT NULL,

   ModifierCode SMALLINT NOT NULL)
GO
CREATE TABLE Sl_OrderingChannel (
   Code SMALLINT NOT NULL PRIMARY KEY,
   Name NVARCHAR(200) NOT NULL
)
GO
-- A payment of an invoice (CodeSanad, SalMali); CodeNoeePardakht the kind of payment (1 cash, 3 transfer, 4 not a payment).
CREATE TABLE Sl_PayInfo (
   Code INT NOT NULL PRIMARY KEY,
   CodeSanad BIGINT NOT NULL,
   SalMali SMALLINT NOT NULL,
   CodeNoeePardakht INT NULL,
   NoePardakht NVARCHAR(100) NULL,
   RegDateM DATETIME NULL,
   CodeBank BIGINT NULL,
   TrackingDate DATETIME NULL,
   CodePeigiri NVARCHAR(100) NULL,
   Tozihat NVARCHAR(MAX) NULL,
   Mablagh DECIMAL(28, 6) NULL
)
GO
-- Invoice lines with their header and correspondent, as the courier lists read them.
-- A discount list of the Sale module: its period, state, priority and the price-list types it holds (their codes in one
-- text); its products are Sl_KalaList's rows. The menu's prices read the lists in force.
CREATE TABLE Sl_TakhfifList (
   Code INT NOT NULL PRIMARY KEY,
   Name NVARCHAR(200) NULL,
   IsActive BIT NULL,
   PriceListType NVARCHAR(200) NULL,
   AzDateM DATETIME NULL,
   TaDateM DATETIME NULL,
   Priority INT NULL
)
GO
CREATE VIEW Full_Factor_RizFactor
AS
SELECT
   Code = R.Code,
   RZ_Factor_No = R.Factor_No,
   Rz_SalMali = R.SalMali,
   Rz_SumMablagh = ISNULL(R.SumMablagh, 0),
   Rz_Takhfif_Riz = ISNULL(R.Takhfif_Riz, 0),
   Rz_maliyat = ISNULL(R.MablaghMaliyat, 0),
   Rz_Avarez = ISNULL(R.MablaghAvarez, 0),
   KhalesSanad = ISNULL(R.SumMablagh, 0) - ISNULL(R.Takhfif_Riz, 0) + ISNULL(R.MablaghMaliyat, 0) + ISNULL(R.MablaghAvarez, 0),
   Fc_SalMali = F.SalMali,
   FC_AddressTahvilKala = F.AddressTahvilKala,
   FC_Code_Tarafh = F.Code_Tarafh,
   Fc_CustomerDesc = F.CustomerDesc,
   Fc_DateM = F.DateM,
   Fc_InsertTime = F.InsertTime,
   TH_FullNameFamil = T.FullNameFamil
FROM RizFactor R
INNER JOIN Factor F ON F.Code = R.Factor_No AND F.SalMali = R.SalMali
LEFT JOIN TarafHV T ON T.Code = F.Code_Tarafh
GO
-- The parts of a text between separators, one row each (txt_value), in their order.
CREATE FUNCTION Fn_ParseText2Table (@Text NVARCHAR(MAX), @Separator NVARCHAR(10))
RETURNS @Result TABLE (txt_value NVARCHAR(MAX))
AS
BEGIN
   DECLARE @Position INT
   WHILE LEN(@Text) > 0
   BEGIN
      SET @Position = CHARINDEX(@Separator, @Text)
      IF @Position = 0
      BEGIN
         INSERT INTO @Result (txt_value) VALUES (LTRIM(RTRIM(@Text)))
         SET @Text = N''
      END
      ELSE
      BEGIN
         INSERT INTO @Result (txt_value) VALUES (LTRIM(RTRIM(SUBSTRING(@Text, 1, @Position - 1))))
         SET @Text = SUBSTRING(@Text, @Position + LEN(@Separator), LEN(@Text))
      END
   END
   RETURN
END
GO
-- The name of a month of the Gregorian calendar ('01' or 1 to 12).
CREATE FUNCTION FN_GN_MonthNoToMonthNameMiladi (@MonthNo NVARCHAR(10))
RETURNS NVARCHAR(50)
AS
BEGIN
   RETURN CASE CAST(@MonthNo AS INT)
      WHEN 1 THEN N'January' WHEN 2 THEN N'February' WHEN 3 THEN N'March' WHEN 4 THEN N'April'
      WHEN 5 THEN N'May' WHEN 6 THEN N'June' WHEN 7 THEN N'July' WHEN 8 THEN N'August'
      WHEN 9 THEN N'September' WHEN 10 THEN N'October' WHEN 11 THEN N'November' WHEN 12 THEN N'December'
   END
END
GO
-- The name of a month of the Persian calendar ('01' or 1 to 12).
CREATE FUNCTION FN_GN_MonthNoToMonthNameShamsi (@MonthNo NVARCHAR(10))
RETURNS NVARCHAR(50)
AS
BEGIN
   RETURN CASE CAST(@MonthNo AS INT)
      WHEN 1 THEN N'فروردین' WHEN 2 THEN N'اردیبهشت' WHEN 3 THEN N'خرداد' WHEN 4 THEN N'تیر'
      WHEN 5 THEN N'مرداد' WHEN 6 THEN N'شهریور' WHEN 7 THEN N'مهر' WHEN 8 THEN N'آبان'
      WHEN 9 THEN N'آذر' WHEN 10 THEN N'دی' WHEN 11 THEN N'بهمن' WHEN 12 THEN N'اسفند'
   END
END
GO
-- A sale model of the restaurant (the order's service), with the document types its invoices and reservations take.
CREATE TABLE Sl_SaleModel (
   Code SMALLINT NOT NULL PRIMARY KEY,

   Name NVARCHAR(200) NOT NULL,

   CashDeskCode INT NULL,

   ShoppingCenterCode SMALLINT NULL,

   DocumentTypeCode INT NULL,

   ReserveDocumentTypeCode INT NULL,

   HasServiceCharge BIT NULL DEFAULT 0,

   ServiceChargeIsPercent BIT NULL DEFAULT 0,

   ServiceChargeAmount DECIMAL(28, 6) NULL DEFAULT 0,

   HasPager BIT NULL DEFAULT 0,

   MaxCashAmount DECIMAL(28, 6) NULL,

   CanPayByCash BIT NULL DEFAULT 0,

   CanPayByPos BIT NULL DEFAULT 0,

   CanPayByGateway BIT NULL DEFAULT 0,

   CanPayByWallet BIT NULL DEFAULT 0,

   CanPayByDebit BIT NULL DEFAULT 0,

   HasPriceList0 BIT NULL DEFAULT 0,

   HasPriceList1 BIT NULL DEFAULT 0,

   HasPriceList2 BIT NULL DEFAULT 0,

   HasPriceList3 BIT NULL DEFAULT 0,

   HasPriceList4 BIT NULL DEFAULT 0,

   HasPriceList5 BIT NULL DEFAULT 0,

   HasPriceList6 BIT NULL DEFAULT 0,

   IsAllUser BIT NULL,

   IsAllPos BIT NULL)
GO
CREATE TABLE Sl_SaleModel_User (
   SaleModelCode SMALLINT NOT NULL,

   UserCode INT NOT NULL)
GO
CREATE TABLE [Zone] (
   Code INT NOT NULL PRIMARY KEY,

   Name NVARCHAR(200) NOT NULL,

   ShippingCost DECIMAL(28, 6) NULL,

   CourierShare DECIMAL(28, 6) NULL,

   CourierShareIsPercent BIT NULL,

   Summary NVARCHAR(MAX) NULL,

   ParentCode BIGINT NULL,

   IsActive BIT NULL)
GO
USE ValtelixPlusExtDbApp
GO
-- A short link to a digital menu: the lock serial and database it is served from, and the menu, hall and table it opens.
CREATE TABLE DigitalMenuShortLink (
   Id INT IDENTITY(1,1) PRIMARY KEY,
   ShortUrl NVARCHAR(200) NOT NULL,
   LockSerial NVARCHAR(100) NULL,
   Mode SMALLINT NOT NULL,
   MenuCode SMALLINT NOT NULL,
   HallCode SMALLINT NULL,
   TableCode SMALLINT NULL,
   DatabaseIndex SMALLINT NOT NULL,
   DatabaseName NVARCHAR(200) NOT NULL
)
GO
