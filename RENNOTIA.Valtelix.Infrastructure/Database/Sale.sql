-- Sale.sql: the Sale and SmsCenter modules' objects - price lists, settlement types, shopping centers, sale models, cash desks,
-- zones, scales, waiting lists, value added tax, the tax office's tables and views, and the routines their repositories call.

CREATE TABLE Sl_PriceListType (
   Code SMALLINT NOT NULL PRIMARY KEY,
   Name NVARCHAR(200) NOT NULL
)
GO
-- One price row per product, unit and (optional) property; Price0 is the default price, Price1 to Price6 the other lists.
CREATE TABLE Sl_PriceList (
   Code INT IDENTITY(1,1) PRIMARY KEY,
   CodeKala BIGINT NOT NULL,
   CodeUnit BIGINT NOT NULL,
   CodePartProperty BIGINT NULL,
   Price0 DECIMAL(28, 6) NULL,
   Price1 DECIMAL(28, 6) NULL,
   Price2 DECIMAL(28, 6) NULL,
   Price3 DECIMAL(28, 6) NULL,
   Price4 DECIMAL(28, 6) NULL,
   Price5 DECIMAL(28, 6) NULL,
   Price6 DECIMAL(28, 6) NULL
)
GO
CREATE TABLE Sl_PardakhtTypes (
   Code BIGINT NOT NULL PRIMARY KEY,
   Name NVARCHAR(200) NOT NULL,
   Tozihat NVARCHAR(MAX) NULL,
   CodeMoadelTax SMALLINT NULL
)
GO
-- Shopping centers; State is ShoppingCenterType (1 buy, 2 sale, 0 both), HesabNo the detail account.
CREATE TABLE Sl_Centers (
   Code SMALLINT NOT NULL PRIMARY KEY,
   Name NVARCHAR(200) NOT NULL,
   State INT NOT NULL,
   Tozihat NVARCHAR(MAX) NULL,
   HesabNo BIGINT NULL
)
GO
CREATE TABLE Sl_linkSL_Centers_User (
   CodeSl_Centers SMALLINT NOT NULL,
   UserCode INT NOT NULL,
   PRIMARY KEY (CodeSl_Centers, UserCode)
)
GO
CREATE TABLE SaleSystemParent (
   Code INT NOT NULL PRIMARY KEY,
   Name NVARCHAR(200) NULL
)
GO
CREATE TABLE SaleSystem (
   Code INT NOT NULL PRIMARY KEY,
   Name NVARCHAR(200) NULL,
   ParentCode INT NULL
)
GO
-- The treasury document a sale or warehouse document was settled by.
CREATE TABLE Factor_TasvehTrs (
   Factor_No BIGINT NOT NULL,
   Factor_Salmali SMALLINT NOT NULL,
   Id_SanadTrs BIGINT NOT NULL,
   PRIMARY KEY (Factor_Salmali, Factor_No, Id_SanadTrs)
)
GO
-- Invoices sent to the tax office; DateFactor holds the local date (10 characters) followed by the time.
CREATE TABLE Gn_TaxFactor (
   IdFactor BIGINT NOT NULL,
   SalMali SMALLINT NOT NULL,
   DateFactor NVARCHAR(20) NULL,
   TaxReferenceNumber NVARCHAR(100) NULL,
   TaxId NVARCHAR(100) NULL,
   TmpTaxId NVARCHAR(100) NULL,
   PRIMARY KEY (SalMali, IdFactor)
)
GO
CREATE TABLE TaxError (
   Code INT IDENTITY(1,1) PRIMARY KEY,
   SalMali SMALLINT NULL,
   FactorSerial BIGINT NULL,
   ReferenceNumber NVARCHAR(100) NULL,
   ErrorMessage NVARCHAR(MAX) NULL,
   ErrorCode NVARCHAR(100) NULL
)
GO
-- Saves one price row (PriceListRepository runs it once a row): updates the row of the product, unit and property, or adds it.
CREATE PROCEDURE Sp_Sl_SavePriceList
   @ProductCode BIGINT,
   @UnitCode BIGINT,
   @PropertyCode BIGINT,
   @Price0 DECIMAL(28, 6),
   @Price1 DECIMAL(28, 6),
   @Price2 DECIMAL(28, 6),
   @Price3 DECIMAL(28, 6),
   @Price4 DECIMAL(28, 6),
   @Price5 DECIMAL(28, 6),
   @Price6 DECIMAL(28, 6)
AS
BEGIN
   IF EXISTS (SELECT 1 FROM Sl_PriceList
              WHERE CodeKala = @ProductCode AND CodeUnit = @UnitCode AND ISNULL(CodePartProperty, -1) = ISNULL(@PropertyCode, -1))
      UPDATE Sl_PriceList
         SET Price0 = @Price0, Price1 = @Price1, Price2 = @Price2, Price3 = @Price3,
             Price4 = @Price4, Price5 = @Price5, Price6 = @Price6
       WHERE CodeKala = @ProductCode AND CodeUnit = @UnitCode AND ISNULL(CodePartProperty, -1) = ISNULL(@PropertyCode, -1)
   ELSE
      INSERT INTO Sl_PriceList (CodeKala, CodeUnit, CodePartProperty, Price0, Price1, Price2, Price3, Price4, Price5, Price6)
      VALUES (@ProductCode, @UnitCode, @PropertyCode, @Price0, @Price1, @Price2, @Price3, @Price4, @Price5, @Price6)
END
GO
CREATE TABLE Sl_SaleModel_Pos (
   SaleModelCode SMALLINT NOT NULL,
   PosCode BIGINT NOT NULL
)
GO
CREATE TABLE Sl_SaleModel_Wallet (
   SaleModelCode SMALLINT NOT NULL,
   WalletCode BIGINT NOT NULL
)
GO
-- Shop cash desks (PosCashDeskRepository): a desk is open while FinishDate is NULL.
CREATE TABLE Sl_PosSystemOpenClose (
   Code BIGINT IDENTITY(1,1) PRIMARY KEY,

   CodeLUser INT NOT NULL,

   StartDate DATETIME NOT NULL,

   FinishDate DATETIME NULL,

   StartBalance DECIMAL(28, 6) NULL,

   CodeAnbar BIGINT NULL,

   SalMali SMALLINT NOT NULL,

   CodeSaleCenter SMALLINT NULL,

   Description NVARCHAR(MAX) NULL,

   Trs_Sandogh BIGINT NULL,

   Id_TrsSanad BIGINT NULL,

   Id_TrsSanadRet BIGINT NULL,

   IsClosed BIT NOT NULL DEFAULT 0,

   Naghd_Inclose DECIMAL(28, 6) NULL)
GO
CREATE TABLE ZonePoint (
   ZoneCode BIGINT NOT NULL,
   Lat REAL NULL,
   Lng REAL NULL
)
GO
-- Shop scales (ScaleRepository); Code is the identity the insert reads back.
CREATE TABLE Gn_Scales (
   Code BIGINT IDENTITY(1,1) PRIMARY KEY,
   Scales_No INT NOT NULL,
   ScalesType INT NOT NULL,
   Name NVARCHAR(100) NOT NULL,
   Ip_Scales NVARCHAR(50) NULL,
   Flag_Weight INT NULL,
   Flag_Some INT NULL,
   PrintFormat INT NULL,
   BarcodeFormat INT NULL
)
GO
-- Waiting lists (held sales, WaitingListRepository): the header, its product rows and their modifiers.
CREATE TABLE ReserveHeader (
   Code BIGINT IDENTITY(1,1) PRIMARY KEY,
   SaleSystemCode INT NOT NULL,
   CustomerCode BIGINT NULL,
   CustomerDesc NVARCHAR(200) NULL,
   Description NVARCHAR(MAX) NULL,
   UserCode INT NULL,
   DateLocal NVARCHAR(10) NULL
)
GO
CREATE TABLE ReserveDetails (
   Code BIGINT IDENTITY(1,1) PRIMARY KEY,
   ReserveCode BIGINT NOT NULL,
   ProductCode BIGINT NOT NULL,
   ProductPropertyCode BIGINT NULL,
   ProductId NVARCHAR(100) NULL,
   UnitCode BIGINT NULL,
   Amount DECIMAL(28, 6) NULL,
   SerialNumber NVARCHAR(100) NULL,
   SumPrice DECIMAL(28, 6) NULL,
   Discount DECIMAL(28, 6) NULL,
   Tax DECIMAL(28, 6) NULL,
   Toll DECIMAL(28, 6) NULL
)
GO
CREATE TABLE Sl_WaitingListItem_ModifierDetail (
   WaitingListItemCode BIGINT NOT NULL,
   ModifierDetailCode SMALLINT NOT NULL,
   Price DECIMAL(28, 6) NULL
)
GO
-- Value added tax (ValueAddedTaxRepository): tax types, their rates from a date on, the document types they apply to,
-- and the default rates (CodeAmel 1 toll, 2 tax; Qty may carry a '%').
CREATE TABLE Sl_Tax (
   Code INT NOT NULL PRIMARY KEY,

   Name NVARCHAR(200) NOT NULL)
GO
CREATE TABLE Sl_DetailTax (
   Code INT IDENTITY(1,1) PRIMARY KEY,

   CodeSl_Tax INT NOT NULL,

   TaxValue DECIMAL(28, 6) NULL,

   TollValue DECIMAL(28, 6) NULL,

   FromDate DATETIME NULL)
GO
CREATE TABLE Sl_LinkTaxFacorType (
   CodeSl_Tax INT NOT NULL,

   CodeFactorType INT NOT NULL)
GO
CREATE TABLE Sl_DefaultElements (
   Code INT IDENTITY(1,1) PRIMARY KEY,

   CodeAmel INT NOT NULL,

   CodeSanadType INT NULL,

   SalMali SMALLINT NULL,

   Qty NVARCHAR(50) NULL)
GO
-- Cheques kept in the accounting documents' cheque properties; the installment list leaves out the articles of their numbers.
CREATE TABLE HS_ChequeProps (
   Code BIGINT IDENTITY(1,1) PRIMARY KEY,

   ChkNo NVARCHAR(50) NULL)
GO
-- The treasury operations that settled a sale or warehouse document: each operation's From line (CodeLinkRiz NULL) with
-- its amount; Trs_Type 0 cash desk, 1 bank or card terminal, 2 cheque; the terminal's ids come from BANK.
CREATE VIEW V_Factor_TasvehTrs
AS
SELECT Ft.Factor_No,
       Ft.Factor_Salmali,
       Ft.Id_SanadTrs,
       CodeRiz = Fr.CodeRiz,
       Mablagh = Fr.Mablagh,
       Trs_Type = CASE WHEN ISNULL(Fr.Code_Chek, Tl.Code_Chek) IS NOT NULL THEN 2
                       WHEN ISNULL(Fr.CodeBank, Tl.CodeBank) IS NOT NULL THEN 1
                       ELSE 0 END,
       B.TerminalID,
       B.SerialNo,
       B.ServerIP,
       Code_Paygri = ISNULL(Fr.Code_Paygri, Tl.Code_Paygri)
  FROM Factor_TasvehTrs Ft
 INNER JOIN Trs_Rizsanad Fr ON Fr.CodeSanadS = Ft.Id_SanadTrs AND Fr.CodeLinkRiz IS NULL
  LEFT JOIN Trs_Rizsanad Tl ON Tl.CodeLinkRiz = Fr.CodeRiz
  LEFT JOIN BANK B ON B.Code = ISNULL(Fr.CodeBank, Tl.CodeBank)
GO
-- Seconds from 1970-01-01 to a date (the tax office's invoice times).
CREATE FUNCTION UNIX_TIMESTAMP (@Date DATETIME)
RETURNS BIGINT
AS
BEGIN
   RETURN CAST(DATEDIFF(SECOND, '19700101', @Date) AS BIGINT)
END
GO
-- A product's value added rate in percent (tax plus toll) for a document type on a date: the latest rate of the product's
-- tax type that is linked to the document type and starts by that date; else, for tax type 2, the default toll and tax
-- rates of the document type (or all types) and fiscal year (or all years); else 0.
CREATE FUNCTION Fn_GetProductTax (@ProductCode BIGINT, @DocumentTypeCode INT, @Date DATETIME, @FiscalYear SMALLINT)
RETURNS DECIMAL(28, 6)
AS
BEGIN
   DECLARE @Rate DECIMAL(28, 6)
   SELECT TOP 1 @Rate = ISNULL(Dt.TaxValue, 0) + ISNULL(Dt.TollValue, 0)
     FROM Kala Ka
    INNER JOIN Sl_DetailTax Dt ON Dt.CodeSl_Tax = Ka.TaxType
    INNER JOIN Sl_LinkTaxFacorType Li ON Li.CodeSl_Tax = Ka.TaxType AND Li.CodeFactorType = @DocumentTypeCode
    WHERE Ka.Code = @ProductCode
      AND (Dt.FromDate IS NULL OR CAST(Dt.FromDate AS DATE) <= CAST(@Date AS DATE))
    ORDER BY Dt.FromDate DESC, Dt.Code DESC
   IF @Rate IS NULL AND EXISTS (SELECT 1 FROM Kala WHERE Code = @ProductCode AND TaxType = 2)
      SET @Rate = ISNULL((SELECT TOP 1 CAST(REPLACE(Qty, '%', SPACE(0)) AS FLOAT) FROM Sl_DefaultElements
                           WHERE (CodeSanadType = @DocumentTypeCode OR CodeSanadType IS NULL)
                             AND (SalMali = @FiscalYear OR SalMali IS NULL) AND CodeAmel = 1
                           ORDER BY CodeSanadType DESC, SalMali DESC), 0)
                + ISNULL((SELECT TOP 1 CAST(REPLACE(Qty, '%', SPACE(0)) AS FLOAT) FROM Sl_DefaultElements
                           WHERE (CodeSanadType = @DocumentTypeCode OR CodeSanadType IS NULL)
                             AND (SalMali = @FiscalYear OR SalMali IS NULL) AND CodeAmel = 2
                           ORDER BY CodeSanadType DESC, SalMali DESC), 0)
   RETURN ISNULL(@Rate, 0)
END
GO
-- The shop scales' own tables (ScaleRepository): the products sent to the scales (SADR_Item, filled by the refresh), and the
-- tickets a scale prints (SADR_Total, its barcode) with their weighed lines (SADR_Detail).
CREATE TABLE SADR_Item (
   Id INT NULL,

   IDitem INT NULL,

   ItemClassCode INT NULL,

   PluNo BIGINT NULL,

   PluUnit INT NULL,

   UnitPrice DECIMAL(28, 6) NULL,

   PrintFormat INT NULL,

   PluCost DECIMAL(28, 6) NULL,

   BarFormat INT NULL,

   BarFlags INT NULL,

   ItemCode NVARCHAR(100) NULL,

   IndexBarcode NVARCHAR(100) NULL,

   Tare DECIMAL(28, 6) NULL,

   ShelfDate INT NULL,

   ShelfDatePrint INT NULL,

   SaleDatePrint INT NULL,

   SaleTimePrint INT NULL,

   OnlyTare INT NULL,

   TaxNo INT NULL,

   TaxRate DECIMAL(28, 6) NULL,

   PluName NVARCHAR(200) NULL,

   Text1 NVARCHAR(200) NULL,

   Text2 NVARCHAR(200) NULL,

   Text3 NVARCHAR(200) NULL,

   Text4 NVARCHAR(200) NULL,

   Text5 NVARCHAR(200) NULL,

   Text6 NVARCHAR(200) NULL,

   Text7 NVARCHAR(200) NULL,

   DeleteFlag INT NULL,

   SendFlag INT NULL,

   TimeStamp DATETIME NULL)
GO
CREATE TABLE SADR_Total (
   TotalID BIGINT NOT NULL PRIMARY KEY,

   Totalbarcode NVARCHAR(100) NULL)
GO
CREATE TABLE SADR_Detail (
   TotalID BIGINT NOT NULL,

   PluNo BIGINT NOT NULL,

   Weight DECIMAL(28, 6) NULL,

   QTY DECIMAL(28, 6) NULL)
GO
