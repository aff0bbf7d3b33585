-- Restaurant.sql: the Restaurant module's objects that the customer-club routes and the club invoice sender read - menu categories,
-- their products, and the orders that link a table or pager to an invoice.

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
   PRIMARY KEY (MenuCategoryCode, ProductCode)
)
GO
-- An order; Type is the service (1 dine-in, 2 and 3 the others), InvoiceSerial and InvoiceFiscalYear its invoice.
CREATE TABLE Res_Ordering (
   Code BIGINT NOT NULL PRIMARY KEY,
   Type INT NULL,
   TableCode BIGINT NULL,
   Pager INT NULL,
   InvoiceSerial BIGINT NULL,
   InvoiceFiscalYear SMALLINT NULL
)
GO
