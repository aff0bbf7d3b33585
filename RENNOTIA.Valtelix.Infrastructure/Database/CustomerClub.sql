-- CustomerClub.sql: the customer club's objects (group settings, groups, membership history and summaries with the procedures
-- that rank customers by their sale invoices); then, in ValtelixPlusExtDbApp, the translation dictionary and the notice center.

-- TimeInterval is the TimeIntervals enum.
CREATE TABLE Club_GroupSetting (
   Id SMALLINT IDENTITY(1,1) PRIMARY KEY,
   HasTimeLimit BIT NOT NULL,
   PurchaseCount INT NOT NULL,
   TimeInterval INT NULL,
   CanDowngrade BIT NOT NULL,
   IsActive BIT NOT NULL
)
GO
CREATE TABLE Club_Group (
   Id INT IDENTITY(1,1) PRIMARY KEY,
   ClubGroupSettingId SMALLINT NOT NULL,
   GroupName NVARCHAR(200) NOT NULL,
   MinPurchase DECIMAL(28, 6) NOT NULL,
   MaxPurchase DECIMAL(28, 6) NOT NULL,
   MinPurchaseQuantity INT NOT NULL,
   MaxPurchaseQuantity INT NOT NULL
)
GO
-- A customer's (TarafH) membership of a group; the open one has no EndDate.
CREATE TABLE Club_CustomerGroupHistory (
   Id INT IDENTITY(1,1) PRIMARY KEY,
   UserCode BIGINT NOT NULL,
   ClubGroupId INT NOT NULL,
   StartDate DATETIME NOT NULL,
   EndDate DATETIME NULL
)
GO
-- One row a group for each ranking run: the members' purchases over the period ranked.
CREATE TABLE Club_CustomerGroupsSummary (
   Id INT IDENTITY(1,1) PRIMARY KEY,
   ClubGroupId INT NOT NULL,
   PeriodFrom DATETIME NOT NULL,
   PeriodTo DATETIME NOT NULL,
   TotalPurchaseAmount DECIMAL(28, 6) NOT NULL,
   TotalOrder BIGINT NOT NULL,
   GroupCount INT NOT NULL,
   AvgPurchaseAmount DECIMAL(28, 6) NOT NULL,
   AvgOrderPerUser DECIMAL(28, 6) NOT NULL,
   UpdateTime DATETIME NOT NULL
)
GO
-- Ranks the customers by their sale invoices (model 1, not cancelled) between @FromDate and @ToDate (all when not given):
-- a customer whose purchases reach @MinPurchase goes to the highest group of an active setting whose minimum amount and
-- order count the purchases meet; without @CanDownGrade a customer keeps a higher group. A changed membership is closed
-- and the new one opened; then one summary row a group records the run.
CREATE PROCEDURE Sp_Club_UpdateCustomerGroupStatusBaseOnFactor
   @FromDate DATETIME = NULL,
   @ToDate DATETIME = NULL,
   @MinPurchase DECIMAL(28, 6) = NULL,
   @CanDownGrade BIT = 0
AS
BEGIN
   DECLARE @Now DATETIME = GETDATE()
   DECLARE @PeriodFrom DATETIME = ISNULL(@FromDate, ISNULL((SELECT MIN(DateM) FROM Factor), @Now))
   DECLARE @PeriodTo DATETIME = ISNULL(@ToDate, @Now)

   SELECT
      UserCode = F.Code_Tarafh,
      Amount = SUM(ISNULL(R.SumMablagh, 0) * ISNULL(R.Zarib_Arz, 1)),
      Orders = COUNT(DISTINCT F.Code)
   INTO #Purchase
   FROM Factor F
   INNER JOIN FactorTypes T ON T.Code = F.State
   INNER JOIN RizFactor R ON R.Factor_No = F.Code AND R.SalMali = F.SalMali
   WHERE T.CodeMoadel = 1
      AND ISNULL(F.IsEbtal, 0) = 0
      AND F.Code_Tarafh IS NOT NULL
      AND (@FromDate IS NULL OR F.DateM >= @FromDate)
      AND (@ToDate IS NULL OR F.DateM <= @ToDate)
   GROUP BY F.Code_Tarafh

   SELECT
      P.UserCode,
      ClubGroupId = (
         SELECT TOP 1 G.Id
         FROM Club_Group G
         INNER JOIN Club_GroupSetting S ON S.Id = G.ClubGroupSettingId
         WHERE S.IsActive = 1
            AND P.Amount >= G.MinPurchase
            AND P.Orders >= G.MinPurchaseQuantity
         ORDER BY G.MinPurchase DESC, G.Id DESC)
   INTO #Target
   FROM #Purchase P
   WHERE P.Amount >= ISNULL(@MinPurchase, 0)

   DELETE FROM #Target WHERE ClubGroupId IS NULL

   IF ISNULL(@CanDownGrade, 0) = 0
      DELETE FROM #Target
      WHERE EXISTS (
         SELECT 1
         FROM Club_CustomerGroupHistory H
         INNER JOIN Club_Group Cur ON Cur.Id = H.ClubGroupId
         INNER JOIN Club_Group Ng ON Ng.Id = #Target.ClubGroupId
         WHERE H.UserCode = #Target.UserCode
            AND H.EndDate IS NULL
            AND Cur.MinPurchase > Ng.MinPurchase)

   UPDATE Club_CustomerGroupHistory
   SET EndDate = @Now
   WHERE EndDate IS NULL
      AND EXISTS (SELECT 1 FROM #Target T WHERE T.UserCode = Club_CustomerGroupHistory.UserCode AND T.ClubGroupId <> Club_CustomerGroupHistory.ClubGroupId)

   INSERT INTO Club_CustomerGroupHistory (UserCode, ClubGroupId, StartDate)
   SELECT T.UserCode, T.ClubGroupId, @Now
   FROM #Target T
   WHERE NOT EXISTS (SELECT 1 FROM Club_CustomerGroupHistory H WHERE H.UserCode = T.UserCode AND H.EndDate IS NULL)

   INSERT INTO Club_CustomerGroupsSummary (ClubGroupId, PeriodFrom, PeriodTo, TotalPurchaseAmount, TotalOrder, GroupCount,
      AvgPurchaseAmount, AvgOrderPerUser, UpdateTime)
   SELECT
      G.Id,
      @PeriodFrom,
      @PeriodTo,
      ISNULL(SUM(P.Amount), 0),
      ISNULL(SUM(P.Orders), 0),
      COUNT(H.UserCode),
      ISNULL(AVG(ISNULL(P.Amount, 0)), 0),
      ISNULL(AVG(CAST(ISNULL(P.Orders, 0) AS DECIMAL(28, 6))), 0),
      @Now
   FROM Club_Group G
   LEFT JOIN Club_CustomerGroupHistory H ON H.ClubGroupId = G.Id AND H.EndDate IS NULL
   LEFT JOIN #Purchase P ON P.UserCode = H.UserCode
   GROUP BY G.Id
END
GO
-- Each group's figures of the latest ranking run against the run before it; a growth percent is NULL (the group count's 0)
-- where the earlier figure is 0.
CREATE PROCEDURE Sp_Club_CalculateGroupGrowth_LastUpdate
AS
BEGIN
   DECLARE @Current DATETIME = (SELECT MAX(UpdateTime) FROM Club_CustomerGroupsSummary)
   DECLARE @Previous DATETIME = (SELECT MAX(UpdateTime) FROM Club_CustomerGroupsSummary WHERE UpdateTime < @Current)

   SELECT
      ClubGroupId = G.Id,
      G.GroupName,
      TotalPurchaseAmount_Current = C.TotalPurchaseAmount,
      TotalPurchaseAmount_Previous = ISNULL(P.TotalPurchaseAmount, 0),
      TotalOrders_Current = C.TotalOrder,
      TotalOrders_Previous = ISNULL(P.TotalOrder, 0),
      Diff_PurchaseAmount = C.TotalPurchaseAmount - ISNULL(P.TotalPurchaseAmount, 0),
      Diff_TotalOrders = C.TotalOrder - ISNULL(P.TotalOrder, 0),
      Growth_Percent_Purchase = CASE WHEN ISNULL(P.TotalPurchaseAmount, 0) = 0 THEN NULL
         ELSE (C.TotalPurchaseAmount - P.TotalPurchaseAmount) * 100 / P.TotalPurchaseAmount END,
      Growth_Percent_Order = CASE WHEN ISNULL(P.TotalOrder, 0) = 0 THEN NULL
         ELSE CAST(C.TotalOrder - P.TotalOrder AS DECIMAL(28, 6)) * 100 / P.TotalOrder END,
      GroupCount_Current = C.GroupCount,
      GroupCount_Previous = ISNULL(P.GroupCount, 0),
      Growth_Percent_GroupCount = CASE WHEN ISNULL(P.GroupCount, 0) = 0 THEN 0
         ELSE CAST(C.GroupCount - P.GroupCount AS DECIMAL(28, 6)) * 100 / P.GroupCount END,
      CurrentUpdateTime = C.UpdateTime
   FROM Club_Group G
   INNER JOIN Club_CustomerGroupsSummary C ON C.ClubGroupId = G.Id AND C.UpdateTime = @Current
   LEFT JOIN Club_CustomerGroupsSummary P ON P.ClubGroupId = G.Id AND P.UpdateTime = @Previous
   ORDER BY G.Id
END
GO
-- A sales campaign; TaskCode is the user task (Gn_TaskList) that sends its notice.
CREATE TABLE Club_Campaign (
   Id INT IDENTITY(1,1) PRIMARY KEY,
   Name NVARCHAR(200) NOT NULL,
   Description NVARCHAR(MAX) NULL,
   StartDate DATETIME NOT NULL,
   StartTime VARCHAR(8) NULL,
   EndDate DATETIME NOT NULL,
   EndTime VARCHAR(8) NULL,
   IsActive BIT NOT NULL,
   TaskCode INT NOT NULL
)
GO
CREATE TABLE Club_CampaignDiscount (
   Id INT IDENTITY(1,1) PRIMARY KEY,
   CampaignId INT NOT NULL,
   MinPurchaseAmount DECIMAL(28, 6) NOT NULL,
   Amount DECIMAL(28, 6) NOT NULL,
   IsPercent BIT NOT NULL,
   MaxAmount DECIMAL(28, 6) NOT NULL,
   StartDate DATETIME NULL,
   EndDate DATETIME NULL,
   IsActive BIT NOT NULL,
   Description NVARCHAR(MAX) NULL
)
GO
-- A product (or a menu category) a campaign discount applies to.
CREATE TABLE Club_CampaignTarget (
   Id INT IDENTITY(1,1) PRIMARY KEY,
   CampaignDiscountId INT NOT NULL,
   ProductCode BIGINT NULL,
   ProductPropertyCode BIGINT NULL,
   CategoryCode BIGINT NULL
)
GO
-- A survey question; Rating is the RatingType enum (6 with options, 7 free text).
CREATE TABLE Club_Question (
   Id INT IDENTITY(1,1) PRIMARY KEY,
   QuestionTitle NVARCHAR(250) NOT NULL,
   QuestionText NVARCHAR(2000) NULL,
   IsMultiSelect BIT NOT NULL,
   Rating INT NOT NULL,
   IsRequired BIT NOT NULL,
   AnswerMaxLength INT NULL,
   AnswerMinLength INT NULL
)
GO
CREATE TABLE Club_QuestionOptions (
   Id INT IDENTITY(1,1) PRIMARY KEY,
   QuestionId INT NOT NULL,
   Text NVARCHAR(250) NOT NULL,
   OrderNo INT NOT NULL
)
GO
-- One answer of a survey response: the option chosen, the rating given or the text written.
CREATE TABLE Club_SurveyResponseDetail (
   Id INT IDENTITY(1,1) PRIMARY KEY,
   ServeyResponseId INT NOT NULL,
   QuestionId INT NULL,
   QuestionOptionsId INT NULL,
   RatingValue INT NULL,
   ResponseText NVARCHAR(MAX) NULL
)
GO
-- A survey: its name, period and state; its questions (Club_SurveyQuestion) and its message and notice settings
-- (Club_SurveySetting) stand under its Id.
CREATE TABLE Club_SurveyInfo (
   Id INT IDENTITY(1,1) PRIMARY KEY,
   SurveyName NVARCHAR(250) NOT NULL,
   StartDate DATETIME NOT NULL,
   EndDate DATETIME NOT NULL,
   IsActive BIT NOT NULL,
   Description NVARCHAR(MAX) NULL
)
GO
CREATE TABLE Club_SurveyQuestion (
   Id INT IDENTITY(1,1) PRIMARY KEY,
   SurveyInfoId INT NOT NULL,
   QuestionId INT NOT NULL
)
GO
CREATE TABLE Club_SurveySetting (
   Id INT IDENTITY(1,1) PRIMARY KEY,
   SurveyInfoId INT NOT NULL,
   HasWelcomeMessage BIT NOT NULL,
   HasGoodbyeMessage BIT NOT NULL,
   TemplateCode BIGINT NULL,
   WelcomeTemplateCode BIGINT NULL,
   GoodbyeTemplateCode BIGINT NULL,
   NotificationTypeId SMALLINT NOT NULL,
   TriggerId SMALLINT NOT NULL,
   PeriodId SMALLINT NOT NULL,
   ReceiverTypeId SMALLINT NOT NULL,
   NotificationDelay SMALLINT NOT NULL,
   UserTaskCode BIGINT NULL
)
GO
-- One customer's answering of a survey, after an invoice (SerialFactor, FiscalYear) or on its own; its answers are
-- Club_SurveyResponseDetail's rows.
CREATE TABLE Club_SurveyResponse (
   Id INT IDENTITY(1,1) PRIMARY KEY,
   UserCode BIGINT NULL,
   Code_Tarafh BIGINT NULL,
   SurveyInfoId INT NOT NULL,
   AnswerDateStart DATETIME NULL,
   AnswerDateEnd DATETIME NULL,
   ElapsedTimeSecond BIGINT NULL,
   SerialFactor BIGINT NULL,
   FiscalYear SMALLINT NULL
)
GO
-- A survey link handed to one customer: the link text (lock serial, survey, database index and customer) is read
-- back by the row's Id, the key the link carries.
CREATE TABLE Club_SurveyLinkStore (
   Id INT IDENTITY(1,1) PRIMARY KEY,
   Link NVARCHAR(1000) NULL,
   SurveyId INT NOT NULL,
   CustomerCode BIGINT NOT NULL,
   LockSerial NVARCHAR(100) NULL,
   DatabaseIndex INT NOT NULL
)
GO
USE ValtelixPlusExtDbApp
GO
CREATE TABLE Gn_DicTokens (
   Code BIGINT IDENTITY(1,1) PRIMARY KEY,
   Token NVARCHAR(2000) NOT NULL
)
GO
CREATE TABLE Gn_Dic (
   Lang NVARCHAR(50) NOT NULL,
   TokenCode BIGINT NOT NULL,
   Translate NVARCHAR(MAX) NULL
)
GO
CREATE TABLE Gn_Language (
   Name NVARCHAR(50) NOT NULL PRIMARY KEY,
   FullName NVARCHAR(200) NULL
)
GO
-- A notice of the notice center: CodeNotice the module's notice code, LockSerial the lock it is meant for, ExpireDate a
-- local-calendar date string (empty or NULL never expires); shown as a banner (Common) with its subject, body, picture and
-- link to the web user it names (NULL: every user) until seen.
CREATE TABLE Snc_NoticeCenter (
   Code BIGINT NOT NULL PRIMARY KEY,
   CodeNotice BIGINT NOT NULL,
   LockSerial NVARCHAR(100) NULL,
   ExpireDate NVARCHAR(10) NULL,
   Subject NVARCHAR(200) NULL,
   Body NVARCHAR(MAX) NULL,
   ImagePic VARBINARY(MAX) NULL,
   WebLink NVARCHAR(500) NULL,
   RegDateTime NVARCHAR(30) NULL,
   NameWebUser NVARCHAR(100) NULL,
   IsSeen BIT NULL
)
GO
