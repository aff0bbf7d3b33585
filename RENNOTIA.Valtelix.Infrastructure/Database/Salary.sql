-- Salary.sql: the payroll (Salary) module's objects - contract types and their monthly insurance and tax rules, education, insurance jobs,
-- positions, personnel, workshops, service locations, rulings, wage factors, performance, loans, tax rates, wage receipts, summary forms.

CREATE TABLE Hd_ContractTypes (
   Code INT NOT NULL PRIMARY KEY,
   Name NVARCHAR(200) NOT NULL,
   HasPersonelInsur BIT NULL,
   HasEmployerInsur BIT NULL,
   HasUnemploymentInsur BIT NULL,
   HasTaxRate BIT NULL,
   TaxPercentOfTotal DECIMAL(18, 4) NULL,
   IsHour BIT NULL,
   TaxEquivalentCode SMALLINT NULL
)
GO
-- A contract type's rule for a span of months (yyyyMM): the insurance rates (percent), ceilings, tax exemption, and the
-- dividers and multipliers of overtime, shift, holiday and Friday work and of absence.
CREATE TABLE HD_InsurRates (
   Code INT IDENTITY(1,1) PRIMARY KEY,
   RegDate NVARCHAR(10) NULL,
   StartYearMonth INT NOT NULL,
   EndYearMonth INT NOT NULL,
   QtyHour DECIMAL(18, 4) NULL,
   PersonelRate DECIMAL(18, 4) NULL,
   EmployerRate DECIMAL(18, 4) NULL,
   UnemploymentRate DECIMAL(18, 4) NULL,
   QtyChild INT NULL,
   MaxInsurAmount DECIMAL(28, 6) NULL,
   MaxInsurRewrdAmount DECIMAL(28, 6) NULL,
   Description NVARCHAR(MAX) NULL,
   PercentOfTotal DECIMAL(18, 4) NULL,
   TabulatedTax TINYINT NULL,
   CodeContractTypes INT NOT NULL,
   PremiumTaxExemption DECIMAL(28, 6) NULL,
   ExemptionPart DECIMAL(28, 6) NULL,
   ExemptionTotal DECIMAL(28, 6) NULL,
   ExtWork DECIMAL(18, 4) NULL,
   ShiftWork DECIMAL(18, 4) NULL,
   HolidayWork DECIMAL(18, 4) NULL,
   Absence DECIMAL(18, 4) NULL,
   FridayWork DECIMAL(18, 4) NULL,
   ExtWorkMult DECIMAL(18, 4) NULL,
   ShiftWorkMult DECIMAL(18, 4) NULL,
   HolidayWorkMult DECIMAL(18, 4) NULL,
   AbsenceMult DECIMAL(18, 4) NULL,
   FridayWorkMult DECIMAL(18, 4) NULL
)
GO
CREATE TABLE HD_Education (
   Code SMALLINT NOT NULL PRIMARY KEY,
   Name NVARCHAR(200) NOT NULL,
   TaxCode SMALLINT NULL
)
GO
CREATE TABLE Hd_InsurJobs (
   Code INT NOT NULL PRIMARY KEY,
   Name NVARCHAR(200) NOT NULL,
   CodeInsur NVARCHAR(50) NULL
)
GO
CREATE TABLE HD_OrganizationalPosition (
   Code INT NOT NULL PRIMARY KEY,
   Name NVARCHAR(200) NOT NULL
)
GO
-- A person on the payroll; Code is the correspondent's code (TarafH).
CREATE TABLE Ed_Personel (
   Code BIGINT NOT NULL PRIMARY KEY,
   CodeMoadelPer NVARCHAR(50) NULL,
   RegDate NVARCHAR(10) NULL,
   FtName NVARCHAR(200) NULL,
   Description NVARCHAR(MAX) NULL,
   InsureNo NVARCHAR(50) NULL,
   MaridState TINYINT NULL,
   Sexuality TINYINT NULL,
   EmployeeState INT NULL,
   BirthPlace NVARCHAR(200) NULL,
   PassRegPlace NVARCHAR(200) NULL,
   PassNo NVARCHAR(50) NULL,
   StartDate NVARCHAR(10) NULL,
   EndDate NVARCHAR(10) NULL,
   AccountNo NVARCHAR(50) NULL,
   CodeBank INT NULL,
   DocumentNo NVARCHAR(50) NULL,
   IncludeInTaxDisk BIT NULL
)
GO
CREATE TABLE HD_Workshop (
   Code BIGINT NOT NULL PRIMARY KEY,
   Name NVARCHAR(200) NOT NULL,
   TelNo NVARCHAR(50) NULL,
   Address NVARCHAR(500) NULL,
   InsurBranch NVARCHAR(50) NULL,
   AccDlCode BIGINT NULL,
   Responsible BIGINT NULL,
   CityCode INT NULL,
   Description NVARCHAR(MAX) NULL,
   CodeMoainCompanyInsure BIGINT NULL,
   CodeTasfzilCompanyInsure BIGINT NULL,
   CodeMoainCompanyTax BIGINT NULL,
   CodeTafzilCompanyTax BIGINT NULL
)
GO
-- Service locations (cost centers); State is 1 normal, 2 less developed region, 3 free trade zone.
CREATE TABLE HD_CostCenter (
   Code INT NOT NULL PRIMARY KEY,
   Name NVARCHAR(200) NOT NULL,
   CodeTafzil BIGINT NULL,
   Id INT NULL,
   CityId INT NULL,
   Exemption DECIMAL(28, 6) NULL,
   TaxTafsilCode BIGINT NULL,
   State TINYINT NULL
)
GO
CREATE TABLE TreatyRow (
   Code BIGINT NOT NULL PRIMARY KEY,
   Name NVARCHAR(200) NOT NULL,
   TafsilCode BIGINT NULL
)
GO
CREATE TABLE Hd_TypesRuling (
   Code INT NOT NULL PRIMARY KEY,
   Description NVARCHAR(200) NOT NULL
)
GO
-- Wage factors: State is WageFactorType (1 ruling, 2 performance, 3 computational, 4 status); LatinName names the ruling
-- or receipt column the factor stands for.
CREATE TABLE HD_RevenueTypes (
   Code SMALLINT NOT NULL PRIMARY KEY,
   Name NVARCHAR(200) NOT NULL,
   LatinName NVARCHAR(100) NULL,
   CodeMoain BIGINT NULL,
   State TINYINT NULL,
   Priority SMALLINT NULL,
   HasExtWork BIT NULL,
   HasInsur BIT NULL,
   HasTax BIT NULL,
   HasMonthRate BIT NULL,
   HasYears BIT NULL,
   HasNewYearReward BIT NULL,
   HasImpactOfDays BIT NULL,
   IsDay BIT NULL,
   IsHour BIT NULL,
   IsMinute BIT NULL,
   IsAmount BIT NULL,
   IsContinuous BIT NULL,
   IsActive BIT NULL,
   IsDec BIT NULL,
   IsInReciptPrint BIT NULL,
   IsWelfare BIT NULL,
   IsNoEffectInsuranceDailyAmount BIT NULL,
   Description NVARCHAR(MAX) NULL
)
GO
CREATE TABLE Hd_WageRuling (
   Code BIGINT IDENTITY(1,1) PRIMARY KEY,
   CodePersonel BIGINT NULL,
   RulingNo NVARCHAR(50) NULL,
   RegDate NVARCHAR(10) NULL,
   ContractType INT NULL,
   ActiveDate NVARCHAR(10) NULL,
   FinishDate NVARCHAR(10) NULL,
   MarridState TINYINT NULL,
   Education SMALLINT NULL,
   Position INT NULL,
   CodeJob INT NULL,
   QtyChildren TINYINT NULL,
   WorkShop BIGINT NULL,
   CostCenter BIGINT NULL,
   BaseAmount DECIMAL(28, 6) NULL,
   BaseYearsAmount DECIMAL(28, 6) NULL,
   ChildrensAmount DECIMAL(28, 6) NULL,
   MarriageAmount DECIMAL(28, 6) NULL,
   CouponAmount DECIMAL(28, 6) NULL,
   HousingAmount DECIMAL(28, 6) NULL,
   TransferAmount DECIMAL(28, 6) NULL,
   BadWeatherAmount DECIMAL(28, 6) NULL,
   WorkPlaceExtAmount DECIMAL(28, 6) NULL,
   BadWorkConditionAmount DECIMAL(28, 6) NULL,
   AbsorbAmount DECIMAL(28, 6) NULL,
   EtcExtAmount1 DECIMAL(28, 6) NULL,
   EtcExtAmount2 DECIMAL(28, 6) NULL,
   EtcExtAmount3 DECIMAL(28, 6) NULL,
   EtcExtAmount4 DECIMAL(28, 6) NULL,
   EtcExtAmount5 DECIMAL(28, 6) NULL,
   EtcExtAmount6 DECIMAL(28, 6) NULL,
   EtcExtAmount7 DECIMAL(28, 6) NULL,
   EtcExtAmount8 DECIMAL(28, 6) NULL,
   AmountHour DECIMAL(28, 6) NULL,
   TuitionAmount DECIMAL(28, 6) NULL,
   StandByAmount DECIMAL(28, 6) NULL,
   EffortAmount DECIMAL(28, 6) NULL,
   Description NVARCHAR(MAX) NULL,
   FieldOfStudy NVARCHAR(200) NULL,
   CodeTypeRuling INT NULL,
   IsUpdated BIT NULL,
   TreatyRowCode BIGINT NULL,
   ProjectCode BIGINT NULL,
   HousingState TINYINT NULL,
   TransportState TINYINT NULL,
   InsuranceType TINYINT NULL,
   ExemptionTypeCode TINYINT NULL,
   CategoryCode TINYINT NULL,
   ExceptionTypeCode TINYINT NULL
)
GO
CREATE TABLE PersonnelPerformance (
   Code BIGINT NOT NULL PRIMARY KEY,
   PersonnelCode BIGINT NOT NULL,
   WorkshopCode BIGINT NOT NULL,
   TreatyRowCode BIGINT NULL,
   YearMonth INT NOT NULL,
   Type SMALLINT NOT NULL,
   Minute SMALLINT NULL,
   Hour SMALLINT NULL,
   Day SMALLINT NULL,
   Amount DECIMAL(28, 6) NULL
)
GO
CREATE TABLE LoanType (
   Code INT NOT NULL PRIMARY KEY,
   Name NVARCHAR(200) NOT NULL
)
GO
CREATE TABLE Loan (
   Code BIGINT NOT NULL PRIMARY KEY,
   LoanTypeCode INT NOT NULL,
   PersonnelCode BIGINT NOT NULL,
   LoanAmount BIGINT NOT NULL,
   CommissionAmount BIGINT NULL,
   StartDateLocal NVARCHAR(10) NULL,
   InstallmentAmount BIGINT NOT NULL
)
GO
-- An installment is paid by the wage receipt that holds it (WageReceiptCode) or by hand (IsManualPayment).
CREATE TABLE LoanInstallment (
   Code BIGINT IDENTITY(1,1) PRIMARY KEY,
   LoanCode BIGINT NOT NULL,
   DateLocal NVARCHAR(10) NOT NULL,
   Amount BIGINT NOT NULL,
   WageReceiptCode BIGINT NULL,
   IsManualPayment BIT NULL
)
GO
CREATE TABLE Hd_TaxRates (
   Code INT NOT NULL PRIMARY KEY,
   RegDate NVARCHAR(10) NULL,
   StartYearMonth INT NOT NULL,
   EndYearMonth INT NOT NULL,
   Description NVARCHAR(MAX) NULL
)
GO
-- A tax bracket: Rate percent of the part of the month's taxable amount between FromAmount and ToAmount.
CREATE TABLE Hd_TaxRatesDetail (
   Code INT NOT NULL PRIMARY KEY,
   FromAmount DECIMAL(28, 6) NOT NULL,
   ToAmount DECIMAL(28, 6) NOT NULL,
   Rate DECIMAL(18, 4) NOT NULL,
   CodeTaxRate INT NOT NULL
)
GO
-- A wage receipt (payslip) of one ruling for one month, as Sp_Hd_CalculateFish writes it.
CREATE TABLE Hd_WageRecipt (
   Code BIGINT IDENTITY(1,1) PRIMARY KEY,
   RulingCode BIGINT NOT NULL,
   CodePersonel BIGINT NOT NULL,
   YearMonth INT NOT NULL,
   RegDate DATETIME NULL,
   TypeCode TINYINT NULL,
   WorkShop BIGINT NULL,
   CostCenter BIGINT NULL,
   TreatyRowCode BIGINT NULL,
   ProjectCode BIGINT NULL,
   EmployeeState INT NULL,
   ExtWorkCount INT NULL,
   QtyDayWork INT NULL,
   ShiftWorkCount INT NULL,
   HolidayWorkCount INT NULL,
   QtySickLeave INT NULL,
   AbsenceDays INT NULL,
   QtyHourWork INT NULL,
   FridayWorkCount INT NULL,
   TotalAmount DECIMAL(28, 6) NULL,
   BaseAmount DECIMAL(28, 6) NULL,
   BaseYearsAmount DECIMAL(28, 6) NULL,
   ChildrensAmount DECIMAL(28, 6) NULL,
   MarriageAmount DECIMAL(28, 6) NULL,
   CouponAmount DECIMAL(28, 6) NULL,
   HousingAmount DECIMAL(28, 6) NULL,
   TransferAmount DECIMAL(28, 6) NULL,
   BadWeatherAmount DECIMAL(28, 6) NULL,
   WorkPlaceExtAmount DECIMAL(28, 6) NULL,
   BadWorkConditionAmount DECIMAL(28, 6) NULL,
   AbsorbAmount DECIMAL(28, 6) NULL,
   EtcExtAmount1 DECIMAL(28, 6) NULL,
   EtcExtAmount2 DECIMAL(28, 6) NULL,
   EtcExtAmount3 DECIMAL(28, 6) NULL,
   EtcExtAmount4 DECIMAL(28, 6) NULL,
   EtcExtAmount5 DECIMAL(28, 6) NULL,
   EtcExtAmount6 DECIMAL(28, 6) NULL,
   EtcExtAmount7 DECIMAL(28, 6) NULL,
   EtcExtAmount8 DECIMAL(28, 6) NULL,
   AmountHour DECIMAL(28, 6) NULL,
   TuitionAmount DECIMAL(28, 6) NULL,
   StandByAmount DECIMAL(28, 6) NULL,
   EffortAmount DECIMAL(28, 6) NULL,
   ExtWorkAmount DECIMAL(28, 6) NULL,
   AssistAmount DECIMAL(28, 6) NULL,
   DeductionsAmount DECIMAL(28, 6) NULL,
   AbsencePenaltyAmount DECIMAL(28, 6) NULL,
   InsureAmountWork DECIMAL(28, 6) NULL,
   InsureAmountPer DECIMAL(28, 6) NULL,
   TaxAssignedAmount DECIMAL(28, 6) NULL,
   TaxAmount DECIMAL(28, 6) NULL,
   CalculatedTaxAmount DECIMAL(28, 6) NULL,
   InsurAssignedAmount DECIMAL(28, 6) NULL,
   EtcExtAmount11 DECIMAL(28, 6) NULL,
   EtcExtAmount12 DECIMAL(28, 6) NULL,
   EtcExtAmount13 DECIMAL(28, 6) NULL,
   EtcExtAmount14 DECIMAL(28, 6) NULL,
   EtcExtAmount15 DECIMAL(28, 6) NULL,
   EtcExtAmount16 DECIMAL(28, 6) NULL,
   EtcExtAmount17 DECIMAL(28, 6) NULL,
   EtcExtAmount18 DECIMAL(28, 6) NULL,
   RewardAmount DECIMAL(28, 6) NULL,
   ShiftWorkAmount DECIMAL(28, 6) NULL,
   HolidayWorkAmount DECIMAL(28, 6) NULL,
   UnemploymentInsureAmount DECIMAL(28, 6) NULL,
   HousingPayment DECIMAL(28, 6) NULL,
   RoundAmount DECIMAL(28, 6) NULL,
   LastMonthRoundAmount DECIMAL(28, 6) NULL,
   CreditorAmount DECIMAL(28, 6) NULL,
   TripAmount DECIMAL(28, 6) NULL,
   LoanInstallment DECIMAL(28, 6) NULL,
   MissionAmount DECIMAL(28, 6) NULL,
   ExtWorkAssignedAmount DECIMAL(28, 6) NULL,
   NoContinuousTaxAssigned DECIMAL(28, 6) NULL,
   ContinuousTaxAssigned DECIMAL(28, 6) NULL,
   FridayWorkAmount DECIMAL(28, 6) NULL,
   LoanRemain DECIMAL(28, 6) NULL,
   SupplementaryInsurance DECIMAL(28, 6) NULL,
   LifeInsurance DECIMAL(28, 6) NULL,
   PayableInsurance DECIMAL(28, 6) NULL,
   NewYearRewardAmount DECIMAL(28, 6) NULL,
   YearsAmount DECIMAL(28, 6) NULL,
   TaxAssignedNewYearRewardAmount DECIMAL(28, 6) NULL,
   EtcAdvantages DECIMAL(28, 6) NULL,
   IncContinuous DECIMAL(28, 6) NULL,
   IncNoContinuous DECIMAL(28, 6) NULL,
   IncGrossNoContinuous DECIMAL(28, 6) NULL,
   NetTotalAmount DECIMAL(28, 6) NULL,
   WelfareAmount DECIMAL(28, 6) NULL,
   RealInsureAssignedAmount DECIMAL(28, 6) NULL,
   TotalIncPrice DECIMAL(28, 6) NULL
)
GO
-- Insurance (SummeryType 1) and tax (2) summary forms of a month; CodeAccDoc and SalMali link the accounting document.
CREATE TABLE Hd_Summery (
   Code BIGINT IDENTITY(1,1) PRIMARY KEY,
   Name NVARCHAR(200) NULL,
   YearMonth INT NOT NULL,
   State TINYINT NULL,
   Description NVARCHAR(MAX) NULL,
   SummeryType TINYINT NULL,
   WorkshopCode BIGINT NULL,
   TreatyRowCode BIGINT NULL,
   CodeAccDoc BIGINT NULL,
   SalMali SMALLINT NULL
)
GO
CREATE TABLE Hd_SummeryDetail (
   Code BIGINT IDENTITY(1,1) PRIMARY KEY,
   CodeSummery BIGINT NOT NULL,
   CodeRecipt BIGINT NOT NULL,
   TotalPayment DECIMAL(28, 6) NULL,
   Name NVARCHAR(400) NULL,
   CodeWorkShop BIGINT NULL
)
GO
-- Cities as the payroll joins them (by Code, and by the tax office's CodeMoadel).
CREATE TABLE Gn_Shahr (
   Code INT NOT NULL PRIMARY KEY,
   CodeMoadel INT NULL,
   Name NVARCHAR(200) NOT NULL
)
GO
-- Rulings with the names of what they point at and the sum of their amounts.
CREATE VIEW V_Hd_WageRuling
AS
SELECT
   Wr.*,
   Name = T.FullNameFamil,
   P.Sexuality,
   ContractTypeName = Ct.Name,
   EjUcationName = Ed.Name,
   PositionName = Po.Name,
   InsurName = Jb.Name,
   NameWorkShop = Ws.Name,
   NameCostCenter = Cc.Name,
   T.CodeMelli,
   T.BirthDate,
   P.BirthPlace,
   P.FtName,
   P.PassNo,
   P.PassRegPlace,
   P.CodeMoadelPer,
   SumTotal = ISNULL(Wr.BaseAmount, 0) + ISNULL(Wr.BaseYearsAmount, 0) + ISNULL(Wr.ChildrensAmount, 0) + ISNULL(Wr.MarriageAmount, 0) + ISNULL(Wr.CouponAmount, 0) + ISNULL(Wr.HousingAmount, 0) + ISNULL(Wr.TransferAmount, 0) + ISNULL(Wr.BadWeatherAmount, 0) + ISNULL(Wr.WorkPlaceExtAmount, 0) + ISNULL(Wr.BadWorkConditionAmount, 0) + ISNULL(Wr.AbsorbAmount, 0) + ISNULL(Wr.EtcExtAmount1, 0) + ISNULL(Wr.EtcExtAmount2, 0) + ISNULL(Wr.EtcExtAmount3, 0) + ISNULL(Wr.EtcExtAmount4, 0) + ISNULL(Wr.EtcExtAmount5, 0) + ISNULL(Wr.EtcExtAmount6, 0) + ISNULL(Wr.EtcExtAmount7, 0) + ISNULL(Wr.EtcExtAmount8, 0) + ISNULL(Wr.AmountHour, 0) + ISNULL(Wr.TuitionAmount, 0) + ISNULL(Wr.StandByAmount, 0) + ISNULL(Wr.EffortAmount, 0)
FROM Hd_WageRuling Wr
LEFT JOIN Ed_Personel P ON P.Code = Wr.CodePersonel
LEFT JOIN TarafHV T ON T.Code = Wr.CodePersonel
LEFT JOIN Hd_ContractTypes Ct ON Ct.Code = Wr.ContractType
LEFT JOIN HD_Education Ed ON Ed.Code = Wr.Education
LEFT JOIN HD_OrganizationalPosition Po ON Po.Code = Wr.Position
LEFT JOIN Hd_InsurJobs Jb ON Jb.Code = Wr.CodeJob
LEFT JOIN HD_Workshop Ws ON Ws.Code = Wr.WorkShop
LEFT JOIN HD_CostCenter Cc ON Cc.Code = Wr.CostCenter
GO
-- Wage receipts with the personnel, workshop, service location and account names and codes they are listed and posted with.
CREATE VIEW V_Hd_WageRecipt
AS
SELECT
   W.*,
   PersonnelNationalCode = T.CodeMelli,
   P.CodeMoadelPer,
   P.DocumentNo,
   NameCostCenter = Cc.Name,
   NameWorkShop = Ws.Name,
   Ws.Address,
   Ws.AccDlCode,
   WorkshopDetailAccountName = Tw.Name,
   Ws.CodeMoainCompanyInsure,
   InsuranceSubsidiaryAccountName = Mi.Name,
   Ws.CodeTasfzilCompanyInsure,
   InsuranceDetailAccountName = Ti.Name,
   Ws.CodeMoainCompanyTax,
   TaxCompanySubsidiaryAccountName = Mt.Name,
   Ws.CodeTafzilCompanyTax,
   TaxCompanyDetailAccountName = Tt.Name,
   T.Hesab_No,
   PersonnelDetailAccountName = Tp.Name,
   Cc.CodeTafzil,
   ServiceLocationDetailAccountName = Tc.Name,
   ServiceLocationTaxDetailAccountCode = Cc.TaxTafsilCode,
   TreatyRowInsuranceDetailAccountCode = Tr.TafsilCode
FROM Hd_WageRecipt W
LEFT JOIN Ed_Personel P ON P.Code = W.CodePersonel
LEFT JOIN TarafHV T ON T.Code = W.CodePersonel
LEFT JOIN HD_Workshop Ws ON Ws.Code = W.WorkShop
LEFT JOIN HD_CostCenter Cc ON Cc.Code = W.CostCenter
LEFT JOIN TreatyRow Tr ON Tr.Code = W.TreatyRowCode
LEFT JOIN TblTafzili Tw ON Tw.Code = Ws.AccDlCode
LEFT JOIN Tblmoain Mi ON Mi.Code = Ws.CodeMoainCompanyInsure
LEFT JOIN TblTafzili Ti ON Ti.Code = Ws.CodeTasfzilCompanyInsure
LEFT JOIN Tblmoain Mt ON Mt.Code = Ws.CodeMoainCompanyTax
LEFT JOIN TblTafzili Tt ON Tt.Code = Ws.CodeTafzilCompanyTax
LEFT JOIN TblTafzili Tp ON Tp.Code = T.Hesab_No
LEFT JOIN TblTafzili Tc ON Tc.Code = Cc.CodeTafzil
GO
-- The digits of a text, in order (a ruling number 'R-12' gives '12'); NULL when it has none.
CREATE FUNCTION GetNumeric (@Text NVARCHAR(MAX))
RETURNS NVARCHAR(MAX)
AS
BEGIN
   DECLARE @Result NVARCHAR(MAX) = N''
   DECLARE @i INT = 1
   DECLARE @c NVARCHAR(1)
   WHILE @i <= LEN(@Text)
   BEGIN
      SET @c = SUBSTRING(@Text, @i, 1)
      IF @c >= N'0' AND @c <= N'9'
         SET @Result = @Result + @c
      SET @i = @i + 1
   END
   IF @Result = N''
      RETURN NULL
   RETURN @Result
END
GO
-- The Gregorian date of a Persian (solar hijri) date written yyyy/MM/dd.
CREATE FUNCTION GetEngDate (@Date NVARCHAR(10))
RETURNS DATETIME
AS
BEGIN
   IF @Date IS NULL OR LEN(@Date) < 10
      RETURN NULL

   DECLARE @jy INT = CAST(SUBSTRING(@Date, 1, 4) AS INT) + 1595
   DECLARE @jm INT = CAST(SUBSTRING(@Date, 6, 2) AS INT)
   DECLARE @jd INT = CAST(SUBSTRING(@Date, 9, 2) AS INT)
   DECLARE @days INT = -355668 + 365 * @jy + (@jy / 33) * 8 + ((@jy % 33) + 3) / 4 + @jd
      + CASE WHEN @jm < 7 THEN (@jm - 1) * 31 ELSE (@jm - 7) * 30 + 186 END
   DECLARE @gy INT = 400 * (@days / 146097)
   SET @days = @days % 146097
   IF @days > 36524
   BEGIN
      SET @days = @days - 1
      SET @gy = @gy + 100 * (@days / 36524)
      SET @days = @days % 36524
      IF @days >= 365
         SET @days = @days + 1
   END
   SET @gy = @gy + 4 * (@days / 1461)
   SET @days = @days % 1461
   IF @days > 365
   BEGIN
      SET @gy = @gy + (@days - 1) / 365
      SET @days = (@days - 1) % 365
   END
   DECLARE @gd INT = @days + 1
   DECLARE @gm INT = 1
   DECLARE @monthDays INT = 31
   WHILE @gm <= 12 AND @gd > @monthDays
   BEGIN
      SET @gd = @gd - @monthDays
      SET @gm = @gm + 1
      SET @monthDays = CASE
         WHEN @gm = 2 THEN CASE WHEN (@gy % 4 = 0 AND @gy % 100 <> 0) OR @gy % 400 = 0 THEN 29 ELSE 28 END
         WHEN @gm IN (4, 6, 9, 11) THEN 30
         ELSE 31 END
   END

   RETURN CAST(CAST(@gy AS VARCHAR(4)) + '-' + RIGHT('0' + CAST(@gm AS VARCHAR(2)), 2) + '-' + RIGHT('0' + CAST(@gd AS VARCHAR(2)), 2) AS DATETIME)
END
GO
-- Deletes a wage receipt; the loan installments it held are unpaid again.
CREATE PROCEDURE Sp_Hd_DeleteFish
   @Code BIGINT
AS
BEGIN
   UPDATE LoanInstallment SET WageReceiptCode = NULL WHERE WageReceiptCode = @Code
   DELETE FROM Hd_WageRecipt WHERE Code = @Code
END
GO
-- Calculates the wage receipt of a ruling for a month (yyyyMM), in place of the one it has: the ruling's amounts for the
-- days worked out of 30 (30, or the days of the performance whose factor is QtyDayWork); the insurance shares at the
-- percent rates of the contract type's rule for the month, on the total up to 30 days of its daily ceiling; the tax of
-- the month's brackets on the total less the personnel's share; and the unpaid loan installments of the month, which
-- the receipt then holds. Amounts are rounded to @Round decimals.
CREATE PROCEDURE Sp_Hd_CalculateFish
   @RulingCode BIGINT,
   @YearMonth INT,
   @WorkShop BIGINT,
   @TypeCode TINYINT,
   @Round INT
AS
BEGIN
   DECLARE @Old BIGINT
   SELECT @Old = Code FROM Hd_WageRecipt WHERE RulingCode = @RulingCode AND YearMonth = @YearMonth
   IF @Old IS NOT NULL
      EXEC Sp_Hd_DeleteFish @Old

   DECLARE @Personel BIGINT
   DECLARE @ContractType INT
   DECLARE @CostCenter BIGINT
   DECLARE @TreatyRowCode BIGINT
   DECLARE @ProjectCode BIGINT
   SELECT @Personel = CodePersonel, @ContractType = ContractType, @CostCenter = CostCenter,
      @TreatyRowCode = TreatyRowCode, @ProjectCode = ProjectCode
   FROM Hd_WageRuling WHERE Code = @RulingCode
   IF @Personel IS NULL
      RETURN

   DECLARE @QtyDayWork INT
   SELECT @QtyDayWork = SUM(Pp.Day)
   FROM PersonnelPerformance Pp
   INNER JOIN HD_RevenueTypes Rt ON Rt.Code = Pp.Type
   WHERE Pp.PersonnelCode = @Personel AND Pp.WorkshopCode = @WorkShop AND Pp.YearMonth = @YearMonth AND Rt.LatinName = 'QtyDayWork'
   SET @QtyDayWork = ISNULL(@QtyDayWork, 30)

   DECLARE @BaseAmount DECIMAL(28, 6)
   DECLARE @BaseYearsAmount DECIMAL(28, 6)
   DECLARE @ChildrensAmount DECIMAL(28, 6)
   DECLARE @MarriageAmount DECIMAL(28, 6)
   DECLARE @CouponAmount DECIMAL(28, 6)
   DECLARE @HousingAmount DECIMAL(28, 6)
   DECLARE @TransferAmount DECIMAL(28, 6)
   DECLARE @BadWeatherAmount DECIMAL(28, 6)
   DECLARE @WorkPlaceExtAmount DECIMAL(28, 6)
   DECLARE @BadWorkConditionAmount DECIMAL(28, 6)
   DECLARE @AbsorbAmount DECIMAL(28, 6)
   DECLARE @EtcExtAmount1 DECIMAL(28, 6)
   DECLARE @EtcExtAmount2 DECIMAL(28, 6)
   DECLARE @EtcExtAmount3 DECIMAL(28, 6)
   DECLARE @EtcExtAmount4 DECIMAL(28, 6)
   DECLARE @EtcExtAmount5 DECIMAL(28, 6)
   DECLARE @EtcExtAmount6 DECIMAL(28, 6)
   DECLARE @EtcExtAmount7 DECIMAL(28, 6)
   DECLARE @EtcExtAmount8 DECIMAL(28, 6)
   DECLARE @AmountHour DECIMAL(28, 6)
   DECLARE @TuitionAmount DECIMAL(28, 6)
   DECLARE @StandByAmount DECIMAL(28, 6)
   DECLARE @EffortAmount DECIMAL(28, 6)
   SELECT
      @BaseAmount = ROUND(ISNULL(BaseAmount, 0) * @QtyDayWork / 30.0, @Round),
      @BaseYearsAmount = ROUND(ISNULL(BaseYearsAmount, 0) * @QtyDayWork / 30.0, @Round),
      @ChildrensAmount = ROUND(ISNULL(ChildrensAmount, 0) * @QtyDayWork / 30.0, @Round),
      @MarriageAmount = ROUND(ISNULL(MarriageAmount, 0) * @QtyDayWork / 30.0, @Round),
      @CouponAmount = ROUND(ISNULL(CouponAmount, 0) * @QtyDayWork / 30.0, @Round),
      @HousingAmount = ROUND(ISNULL(HousingAmount, 0) * @QtyDayWork / 30.0, @Round),
      @TransferAmount = ROUND(ISNULL(TransferAmount, 0) * @QtyDayWork / 30.0, @Round),
      @BadWeatherAmount = ROUND(ISNULL(BadWeatherAmount, 0) * @QtyDayWork / 30.0, @Round),
      @WorkPlaceExtAmount = ROUND(ISNULL(WorkPlaceExtAmount, 0) * @QtyDayWork / 30.0, @Round),
      @BadWorkConditionAmount = ROUND(ISNULL(BadWorkConditionAmount, 0) * @QtyDayWork / 30.0, @Round),
      @AbsorbAmount = ROUND(ISNULL(AbsorbAmount, 0) * @QtyDayWork / 30.0, @Round),
      @EtcExtAmount1 = ROUND(ISNULL(EtcExtAmount1, 0) * @QtyDayWork / 30.0, @Round),
      @EtcExtAmount2 = ROUND(ISNULL(EtcExtAmount2, 0) * @QtyDayWork / 30.0, @Round),
      @EtcExtAmount3 = ROUND(ISNULL(EtcExtAmount3, 0) * @QtyDayWork / 30.0, @Round),
      @EtcExtAmount4 = ROUND(ISNULL(EtcExtAmount4, 0) * @QtyDayWork / 30.0, @Round),
      @EtcExtAmount5 = ROUND(ISNULL(EtcExtAmount5, 0) * @QtyDayWork / 30.0, @Round),
      @EtcExtAmount6 = ROUND(ISNULL(EtcExtAmount6, 0) * @QtyDayWork / 30.0, @Round),
      @EtcExtAmount7 = ROUND(ISNULL(EtcExtAmount7, 0) * @QtyDayWork / 30.0, @Round),
      @EtcExtAmount8 = ROUND(ISNULL(EtcExtAmount8, 0) * @QtyDayWork / 30.0, @Round),
      @AmountHour = ROUND(ISNULL(AmountHour, 0) * @QtyDayWork / 30.0, @Round),
      @TuitionAmount = ROUND(ISNULL(TuitionAmount, 0) * @QtyDayWork / 30.0, @Round),
      @StandByAmount = ROUND(ISNULL(StandByAmount, 0) * @QtyDayWork / 30.0, @Round),
      @EffortAmount = ROUND(ISNULL(EffortAmount, 0) * @QtyDayWork / 30.0, @Round)
   FROM Hd_WageRuling WHERE Code = @RulingCode
   DECLARE @TotalAmount DECIMAL(28, 6) = @BaseAmount + @BaseYearsAmount + @ChildrensAmount + @MarriageAmount + @CouponAmount + @HousingAmount + @TransferAmount + @BadWeatherAmount + @WorkPlaceExtAmount + @BadWorkConditionAmount + @AbsorbAmount + @EtcExtAmount1 + @EtcExtAmount2 + @EtcExtAmount3 + @EtcExtAmount4 + @EtcExtAmount5 + @EtcExtAmount6 + @EtcExtAmount7 + @EtcExtAmount8 + @AmountHour + @TuitionAmount + @StandByAmount + @EffortAmount

   DECLARE @PersonelRate DECIMAL(18, 4)
   DECLARE @EmployerRate DECIMAL(18, 4)
   DECLARE @UnemploymentRate DECIMAL(18, 4)
   DECLARE @MaxInsurAmount DECIMAL(28, 6)
   SELECT TOP 1 @PersonelRate = PersonelRate, @EmployerRate = EmployerRate, @UnemploymentRate = UnemploymentRate,
      @MaxInsurAmount = MaxInsurAmount
   FROM HD_InsurRates
   WHERE CodeContractTypes = @ContractType AND StartYearMonth <= @YearMonth AND EndYearMonth >= @YearMonth
   DECLARE @InsurAssignedAmount DECIMAL(28, 6) = @TotalAmount
   IF ISNULL(@MaxInsurAmount, 0) > 0 AND @InsurAssignedAmount > @MaxInsurAmount * 30
      SET @InsurAssignedAmount = @MaxInsurAmount * 30
   DECLARE @InsureAmountPer DECIMAL(28, 6) = ROUND(@InsurAssignedAmount * ISNULL(@PersonelRate, 0) / 100, @Round)
   DECLARE @InsureAmountWork DECIMAL(28, 6) = ROUND(@InsurAssignedAmount * ISNULL(@EmployerRate, 0) / 100, @Round)
   DECLARE @UnemploymentInsureAmount DECIMAL(28, 6) = ROUND(@InsurAssignedAmount * ISNULL(@UnemploymentRate, 0) / 100, @Round)

   DECLARE @TaxAssignedAmount DECIMAL(28, 6) = @TotalAmount - @InsureAmountPer
   DECLARE @TaxAmount DECIMAL(28, 6)
   SELECT @TaxAmount = SUM((CASE WHEN @TaxAssignedAmount < D.ToAmount THEN @TaxAssignedAmount ELSE D.ToAmount END - D.FromAmount) * D.Rate / 100)
   FROM Hd_TaxRatesDetail D
   INNER JOIN Hd_TaxRates T ON T.Code = D.CodeTaxRate
   WHERE T.StartYearMonth <= @YearMonth AND T.EndYearMonth >= @YearMonth AND @TaxAssignedAmount > D.FromAmount
   SET @TaxAmount = ROUND(ISNULL(@TaxAmount, 0), @Round)

   DECLARE @LoanInstallment DECIMAL(28, 6)
   SELECT @LoanInstallment = SUM(I.Amount)
   FROM LoanInstallment I
   INNER JOIN Loan L ON L.Code = I.LoanCode
   WHERE L.PersonnelCode = @Personel AND I.WageReceiptCode IS NULL AND ISNULL(I.IsManualPayment, 0) = 0
      AND SUBSTRING(REPLACE(I.DateLocal, '/', ''), 1, 6) = CAST(@YearMonth AS VARCHAR(6))
   SET @LoanInstallment = ISNULL(@LoanInstallment, 0)

   DECLARE @Deductions DECIMAL(28, 6) = @InsureAmountPer + @TaxAmount + @LoanInstallment

   INSERT INTO Hd_WageRecipt (
      RulingCode, CodePersonel, YearMonth, RegDate, TypeCode, WorkShop, CostCenter, TreatyRowCode, ProjectCode, EmployeeState,
      QtyDayWork,
      BaseAmount,
      BaseYearsAmount,
      ChildrensAmount,
      MarriageAmount,
      CouponAmount,
      HousingAmount,
      TransferAmount,
      BadWeatherAmount,
      WorkPlaceExtAmount,
      BadWorkConditionAmount,
      AbsorbAmount,
      EtcExtAmount1,
      EtcExtAmount2,
      EtcExtAmount3,
      EtcExtAmount4,
      EtcExtAmount5,
      EtcExtAmount6,
      EtcExtAmount7,
      EtcExtAmount8,
      AmountHour,
      TuitionAmount,
      StandByAmount,
      EffortAmount,
      TotalAmount, TotalIncPrice, IncContinuous, InsurAssignedAmount, RealInsureAssignedAmount, InsureAmountPer, InsureAmountWork,
      UnemploymentInsureAmount, TaxAssignedAmount, ContinuousTaxAssigned, TaxAmount, CalculatedTaxAmount, LoanInstallment,
      DeductionsAmount, NetTotalAmount)
   SELECT
      @RulingCode, @Personel, @YearMonth, GETDATE(), @TypeCode, @WorkShop, @CostCenter, @TreatyRowCode, @ProjectCode, P.EmployeeState,
      @QtyDayWork,
      @BaseAmount,
      @BaseYearsAmount,
      @ChildrensAmount,
      @MarriageAmount,
      @CouponAmount,
      @HousingAmount,
      @TransferAmount,
      @BadWeatherAmount,
      @WorkPlaceExtAmount,
      @BadWorkConditionAmount,
      @AbsorbAmount,
      @EtcExtAmount1,
      @EtcExtAmount2,
      @EtcExtAmount3,
      @EtcExtAmount4,
      @EtcExtAmount5,
      @EtcExtAmount6,
      @EtcExtAmount7,
      @EtcExtAmount8,
      @AmountHour,
      @TuitionAmount,
      @StandByAmount,
      @EffortAmount,
      @TotalAmount, @TotalAmount, @TotalAmount, @InsurAssignedAmount, @InsurAssignedAmount, @InsureAmountPer, @InsureAmountWork,
      @UnemploymentInsureAmount, @TaxAssignedAmount, @TaxAssignedAmount, @TaxAmount, @TaxAmount, @LoanInstallment,
      @Deductions, @TotalAmount - @Deductions
   FROM Ed_Personel P WHERE P.Code = @Personel

   DECLARE @Code BIGINT = SCOPE_IDENTITY()
   UPDATE LoanInstallment SET WageReceiptCode = @Code
   WHERE WageReceiptCode IS NULL AND ISNULL(IsManualPayment, 0) = 0
      AND SUBSTRING(REPLACE(DateLocal, '/', ''), 1, 6) = CAST(@YearMonth AS VARCHAR(6))
      AND LoanCode IN (SELECT Code FROM Loan WHERE PersonnelCode = @Personel)
   UPDATE Hd_WageRecipt SET LoanRemain = (
      SELECT ISNULL(SUM(I.Amount), 0) FROM LoanInstallment I INNER JOIN Loan L ON L.Code = I.LoanCode
      WHERE L.PersonnelCode = @Personel AND I.WageReceiptCode IS NULL AND ISNULL(I.IsManualPayment, 0) = 0)
   WHERE Code = @Code
END
GO
USE ValtelixPlusExtDbApp
GO
