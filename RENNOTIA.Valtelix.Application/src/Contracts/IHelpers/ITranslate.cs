/*
 * Declares the contract the application uses to get display text. It has a lookup that turns a
 * token string into text, a loader that takes a list of DictionaryDto entries, and two
 * token-to-text maps handed out as ConcurrentDictionary instances. It also has a call that clears
 * the second map, and a long run of read-only string properties, one per label, message or format
 * text. Only signatures live here, so the implementing class decides where text comes from, how it
 * is cached and what call order is needed. No member has a body, so adding, removing or renaming
 * one changes what every implementer must supply.
 */
using RENNOTIA.Valtelix.Application.DTOs.Translate;
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace RENNOTIA.Valtelix.Application.Contracts.IHelpers
{
    /// <summary>
    /// No member below has a body, so any class that implements ITranslate must supply every method
    /// and every getter, or it will not compile. That includes a test double. An implementation may
    /// also implement members explicitly. Those members are then reachable only through an
    /// ITranslate reference, not through the class's own type.
    /// </summary>
    public interface ITranslate
    {
        /// <summary>
        /// Maps a token string to a text string. The signature says nothing about a token with no
        /// entry, a null token or letter case, so callers must not assume a particular result for
        /// these. Any handling of such input lives in the implementing class, which is where to
        /// look before relying on it.
        /// </summary>
        public string GetValue(string token);

        /// <summary>
        /// Takes the whole set of entries as a List of DictionaryDto and returns nothing, so its
        /// only effect is on the implementing object's state. The contract enforces no order. The
        /// implementation decides whether GetValue, the two maps or the properties need this call
        /// to have run first. Check that before adding a caller that reads text early.
        /// </summary>
        public void InitDictionary(List<DictionaryDto> dictionaries);

        /// <summary>
        /// Returns a ConcurrentDictionary keyed by string. On that type, reading a missing key
        /// through the indexer throws KeyNotFoundException, while TryGetValue returns false, and a
        /// null key throws ArgumentNullException. Callers probing for a token should therefore use
        /// TryGetValue. The map is mutable: if the implementation returns its own instance rather
        /// than a copy, a caller's writes reach every other user of it.
        /// </summary>
        public ConcurrentDictionary<string, string> GetTokenList();

        /// <summary>
        /// Same shape as GetTokenList, but declared separately, so the two maps can hold different
        /// entries. On a ConcurrentDictionary, if two threads call TryAdd with the same key at
        /// once, one call returns true, the other returns false, and only the first value is kept.
        /// The indexer setter instead overwrites, so the last writer wins.
        /// </summary>
        public ConcurrentDictionary<string, string> GetNoTokenList();

        /// <summary>
        /// Takes no argument and returns void, so its result can only be seen through other members
        /// such as GetNoTokenList. If another thread empties the map while a caller enumerates an
        /// instance it got earlier, the ConcurrentDictionary enumerator does not throw. It is not a
        /// snapshot, though, and may show some entries and not others. ToArray gives a fixed copy
        /// to walk instead.
        /// </summary>
        public void EmptyNoTokenList();

        /// <summary>
        /// Opening and every member after it is a string property with only a getter, so code
        /// holding an ITranslate cannot assign text. Strings are immutable. A caller that stores
        /// the returned text keeps that exact text even if the implementation later loads different
        /// entries, and must read the property again to pick up any change.
        /// </summary>
        public string Opening { get; }

        /// <summary>
        /// The public modifier on these members is accepted from C# 8 onward and changes nothing,
        /// because interface members are public by default. Language versions before C# 8 reject
        /// the modifier on interface members, so this contract needs C# 8 or later as written.
        /// </summary>
        public string CloseAccount { get; }

        public string Closing { get; }

        /// <summary>
        /// The declared type is plain string with no nullable annotation. Whether null can come
        /// back depends on the implementing class and on the project's nullable setting. If it
        /// does, concatenation treats null as empty, so "Doc: " + null gives "Doc: ". Calling a
        /// method on the null value, such as ToUpper, throws NullReferenceException.
        /// </summary>
        public string NormalDocument { get; }

        public string OriginAccount { get; }

        /// <summary>
        /// Moain, Tafsil, CostCenter and Project, like all the labels here, are independent
        /// getters. The contract cannot express that one is built from another, so changing how one
        /// is produced in an implementation leaves the others exactly as they were.
        /// </summary>
        public string Moain { get; }

        public string Tafsil { get; }

        public string CostCenter { get; }

        public string Project { get; }

        public string DestinationAccount { get; }

        /// <summary>
        /// Being a property, this text takes no arguments. If a message needs a value such as an
        /// account name inside it, the caller has to combine that value with the text itself,
        /// because a getter cannot receive one.
        /// </summary>
        public string TransferAccountAlarmMessage { get; }

        public string Transfer { get; }

        public string ArticlesCount { get; }

        public string AccountingDocuments { get; }

        public string KolCode { get; }

        /// <summary>
        /// Codes and names come as separate getters, for example KolCode with KolName and MoainCode
        /// with MoainName. A table with code and name columns reads both. The pairing exists only
        /// in the names, so renaming one does not rename the other.
        /// </summary>
        public string KolName { get; }

        public string MoainCode { get; }

        public string MoainName { get; }

        public string DebtorFlow { get; }

        public string CreditorFlow { get; }

        public string DebtorRemained { get; }

        public string CreditorRemained { get; }

        /// <summary>
        /// CurrencyDebtorFlow through CurrencyCreditorRemained mirror DebtorFlow through
        /// CreditorRemained but are separate members. Editing the text behind one set does not
        /// touch the other, and a screen that shows both sets must read both.
        /// </summary>
        public string CurrencyDebtorFlow { get; }

        public string CurrencyCreditorFlow { get; }

        public string CurrencyDebtorRemained { get; }

        public string CurrencyCreditorRemained { get; }

        public string CurrencyName { get; }

        public string CurrencyRate { get; }

        public string Summary { get; }

        public string ConfirmAll { get; }

        public string ConfirmSelected { get; }

        public string BankList { get; }

        /// <summary>
        /// Short names such as Code, Date, Row, All, Go, To and From are plain identifiers here. C#
        /// keywords are all lower case, so New, Delete, Open and Close further down also compile as
        /// ordinary member names and need no @ prefix.
        /// </summary>
        public string Code { get; }

        public string MoainAccount { get; }

        public string ConflictStartDate { get; }

        public string CreationDate { get; }

        public string AccountBalanceInAdvance { get; }

        public string NumberOfListRecords { get; }

        public string Conflict { get; }

        public string EnterBankFlow { get; }

        public string EnterConflictList { get; }

        public string FromDate { get; }

        public string ToDate { get; }

        public string Go { get; }

        public string BankConflictList { get; }

        public string TransactionDate { get; }

        public string TransactionSummary { get; }

        public string Remained { get; }

        public string DeleteFromDate { get; }

        public string TafsilAccount { get; }

        public string StartDate { get; }

        public string DefaultTemplate { get; }

        public string ImportListOnlyFromFile { get; }

        public string Yes { get; }

        public string DateAndTimeIsReversed { get; }


        /// <summary>
        /// Passed and NotPassed are two unrelated getters that the contract does not tie together
        /// as opposites. Code that shows one or the other must make the choice itself, for example
        /// by testing its own flag and reading one getter when it is true and the other when it is
        /// false.
        /// </summary>
        public string Passed { get; }

        public string NotPassed { get; }

        public string SendAllRows { get; }

        public string Debtor { get; }

        public string Creditor { get; }

        public string Operation { get; }

        public string CreateRelation { get; }

        public string CreateOneWayRelation { get; }

        public string DeleteRelation { get; }


        public string BankFlowList { get; }

        public string AccountingFlowList { get; }

        public string CalculationBasisDate { get; }

        public string InsertCurrencyInfo { get; }

        public string CloseTemporaryAccounts { get; }

        public string IssuanceClosingDocument { get; }

        public string IssuanceOpeningDocument { get; }

        public string SaveClosingDocument { get; }

        public string SaveOpeningDocument { get; }

        public string TransferToAccountingDocumentForm { get; }

        public string SaveCloseTemporaryAccounts { get; }

        public string Account { get; }

        public string Click { get; }

        public string New { get; }

        public string Edit { get; }

        public string Delete { get; }

        public string Cancel { get; }

        public string Continuation { get; }

        public string Back { get; }

        public string Register { get; }

        /// <summary>
        /// Cancel2 is its own member, not an alias of Cancel, so an implementation may return the
        /// same or different text for each. Callers bound to one are unaffected when the other
        /// changes. Merging the two means updating every use of the one being removed.
        /// </summary>
        public string Cancel2 { get; }

        public string UnSelectedList { get; }

        public string SelectedList { get; }

        public string Date { get; }

        public string Bank { get; }

        public string Row { get; }

        public string Description { get; }

        public string All { get; }

        public string DocumentNumber { get; }

        public string TrackingDate { get; }

        /// <summary>
        /// TrackingCode2 is declared separately from TrackingCode further down. Each needs its own
        /// implementation, and the contract gives neither a fallback to the other.
        /// </summary>
        public string TrackingCode2 { get; }

        public string Report { get; }

        public string Accounting { get; }

        public string AccountingWarehouse { get; }

        public string BankAccount { get; }

        public string BankConflict { get; }

        public string Branch { get; }

        public string BuyAndSell { get; }

        public string CheckBook { get; }

        public string Control { get; }

        public string ContractTypes { get; }

        public string CostTypes { get; }

        public string CreditInWarehouse { get; }

        public string CurrencyTypes { get; }

        public string Insert { get; }

        public string EducationTypes { get; }

        public string Funder { get; }

        public string General { get; }

        public string GoodsAndServicesGroup { get; }

        public string IncomeTypes { get; }

        public string InformationBase { get; }

        public string InsuranceJobsTypes { get; }

        public string LoginFromWatchDevice { get; }
        public string Management { get; }

        public string ManualLogin { get; }

        public string MeasurementUnit { get; }

        public string Payment { get; }

        public string People { get; }

        public string PeopleGroup { get; }

        public string PersonnelRules { get; }

        public string Reports { get; }

        public string Receive { get; }

        /// <summary>
        /// Receive_Payment and ReceiveAndPayment are separate members with no link between them.
        /// The underscore is only part of the identifier and means nothing special to the compiler.
        /// </summary>
        public string Receive_Payment { get; }

        public string ReceiveAndPayment { get; }

        public string RightAndSalary { get; }

        public string SalaryFactors { get; }

        public string SummaryForm { get; }

        public string SystemCoefficients { get; }

        public string Workshops { get; }

        public string CopyList { get; }

        public string ConfirmDocument { get; }

        public string ConvertToTemporary { get; }

        public string ConvertToDefinitive { get; }

        public string ConvertToNote { get; }

        public string ConvertToUltimate { get; }

        public string ConvertToRial_Warehouse { get; }


        // accounting service
        // reports
        public string CombinedReviewAccounting { get; }

        /// <summary>
        /// The comment lines above the previous member, like every comment here, only group members
        /// for readers. The compiler ignores them, and declaration order has no effect on how an
        /// implementation must be laid out or in what order it lists its getters.
        /// </summary>
        public string CombinedReviewBuyAndSale { get; }

        public string CombinedReviewWarehouse { get; }

        public string DefinCardReader { get; }

        public string DefinCheckBook { get; }

        public string DefinGoodsAndServices { get; }

        public string DefinHeading { get; }

        public string DefinNotification { get; }

        public string DefinOrganizationalPosition { get; }

        public string DefinTafsils { get; }

        public string DefinTreasuryCashDesk { get; }

        public string DefinUser { get; }

        public string DefinWarehouse { get; }

        public string DescripAccountingStandard { get; }

        public string DisplayTurnovers { get; }

        public string IssuanceAccountingDocument { get; }

        public string IssuanceAccountingOpeningDocument { get; }

        public string IssuanceFundDocument { get; }

        public string IssuanceSalaryReceipt { get; }

        public string ManageAccountingDocuments { get; }

        public string ManageBuyAndSaleDocuments { get; }

        public string ManageFinancialCourse { get; }
        public string ManageFundDocuments { get; }

        public string ManageReceiveAndPaymentDocuments { get; }

        public string ManageWarehouseDocuments { get; }

        public string OpenCloseCashRegister { get; }

        public string Print { get; }

        public string PrintCheck { get; }

        public string PrintDocument { get; }

        public string MellatPos { get; }

        public string MellatPosTcp { get; }

        public string IranKishPosTcp { get; }

        public string SamanPosTcp { get; }

        public string RenameList { get; }

        public string ReturnConfirm { get; }

        public string ReturnFromDefinitive { get; }

        public string ReturnFromControl { get; }

        public string ReturnSale { get; }

        public string ReturnFromSale { get; }

        public string ReturnBuy { get; }

        public string ReturnFromBuy { get; }

        public string TemporaryRegister { get; }

        public string RegisterFunction { get; }

        public string RegisterNote { get; }

        public string ResolveConflict { get; }

        public string ReviewAccoutingStepByStep { get; }

        public string RialReviewWarehouse { get; }

        public string TransferBetweenCashDesks { get; }

        // اعتبار حسابداری
        public string Installment { get; }

        public string ExitRequest { get; }

        public string LoginRequest { get; }

        public string BuyGoods { get; }

        public string SaleGoods { get; }

        public string ArticlesList { get; }

        public string DiscountList { get; }

        public string LegalList { get; }

        public string PaymentsList { get; }

        public string PriceList { get; }

        public string ShoppingCenterList { get; }

        public string ReceivesList { get; }

        public string Pre_Invoice { get; }

        public string BuyInvoice { get; }

        public string CashRegisterInvoice { get; }

        public string SaleInvoice { get; }

        public string AccountingOpeningManualDocument { get; }

        public string CashRegisterDocuments { get; }

        public string CashRegisterClosingDocuments { get; }

        public string FundDocuments { get; }

        public string NewDocument { get; }

        public string ReferenceDocuments { get; }

        /// <summary>
        /// WarehouseEntryDocument through WarehouseClosingDocument are four getters declared one
        /// after another. A screen that lists document kinds must read each by name. An interface
        /// can only be enumerated through reflection, and Type.GetProperties does not promise
        /// declaration order.
        /// </summary>
        public string WarehouseEntryDocument { get; }
        public string WarehouseExitDocument { get; }
        public string WarehouseOpeningDocument { get; }
        public string WarehouseClosingDocument { get; }

        public string EndOfYearAccountingOperation { get; }

        public string AccountingReports { get; }

        public string CurrencyExchange { get; }

        /// <summary>
        /// Each read of a property is a call through the interface to the implementing getter. Code
        /// that reads the same text many times inside a long loop can read it once into a local,
        /// provided the text is not expected to change during the loop.
        /// </summary>
        public string Ledger { get; }

        public string Journal { get; }

        public string SummaryDocument { get; }

        public string TafsilTurnover { get; }

        public string Level { get; }

        public string LedgerOfReferenceDocuments { get; }

        public string JournalOfReferenceDocuments { get; }

        public string ChapterOfAccounts { get; }

        public string FinancialStatement { get; }

        public string CostCenterAndProjectReports { get; }

        public string ServiceLocation { get; }

        public string ReceiptAndPaymentReports { get; }

        /// <summary>
        /// ReceiptPaymentReports and ReceiptAndPaymentReports just above differ by one word. Both
        /// return string, so if a caller picks the wrong one, for example through autocomplete, the
        /// compiler will not catch the swap.
        /// </summary>
        public string ReceiptPaymentReports { get; }

        public string TreasuryCashDeskAccountTurnover { get; }

        public string BankReports { get; }

        public string BankTurnover { get; }

        public string ChecksDue { get; }

        public string ExpenseAndIncomeReports { get; }

        public string ExpenseAndIncome { get; }

        public string WarehouseReports { get; }

        public string CommodityTurnoverRports { get; }

        public string InventoryOfGoods { get; }

        public string CardexOfGoods { get; }

        public string RialTurnoverOfGoods { get; }

        public string ProductExpireDateReport { get; }

        public string WarehouseDocumentReports { get; }

        public string WarehouseDocuments { get; }

        public string PurchaseAndSaleReports { get; }

        public string AccountTurnover { get; }

        public string PurchaseAndSaleDocumentReports { get; }

        public string PurchaseAndSaleDocument { get; }

        public string PurchaseAndSaleTurnover { get; }

        public string GrossProfitAndLossReport { get; }

        public string SeasonalReport { get; }
        public string StoreReports { get; }

        /// <summary>
        /// CardexOfGood here and CardexOfGoods among the warehouse reports differ by one letter and
        /// are separate getters. The same holds for GrossProfitAndLoss and
        /// GrossProfitAndLossReport. Each must be implemented, and a reference to one never reaches
        /// the other.
        /// </summary>
        public string CardexOfGood { get; }

        public string GrossProfitAndLoss { get; }

        public string DebitCreditList { get; }

        public string CorrespondantTurnover { get; }

        public string CorrespondantReports { get; }
        public string CompanyName { get; }

        public string StoreName { get; }

        // CloudIntegrationConvertor

        public string YouAlreadyRegisteredValtelixShopApp { get; }

        public string YouAlreadyRegisteredValtelixCloud { get; }

        public string YouInviteToValtelixShopApp { get; }
        public string YouInviteToValtelixCloud { get; }

        public string ImpossibilityToPerformOperations { get; }


        // ValtelixLayout

        public string MainPage { get; }

        /// <summary>
        /// This is an ordinary getter like the rest. Nothing in the contract makes GetValue or any
        /// property return it. Whether it is shown when a token has no entry is up to the
        /// implementation and its callers.
        /// </summary>
        public string NotDefinedInLanguageDictionary { get; }
        public string ReturnToPage { get; }

        /// <summary>
        /// Tittle is the member's name as declared, and renaming it changes the contract. Every
        /// implementer and every caller must be updated in the same change. Code that refers to it
        /// through nameof follows an IDE rename, while any hard-coded string holding the name does
        /// not.
        /// </summary>
        public string Tittle { get; }

        public string OnlineUsers { get; }

        public string SelectBranch { get; }

        public string Setting { get; }

        public string SoftwareOwnerProfile { get; }

        public string UserProfile { get; }

        public string ViewOrEditUserProfileWithoutSignout { get; }


        // ولیدیشن

        public string DoneSuccessfully { get; }

        public string ClosingAccountsDocument { get; }

        public string ClosingDocument { get; }

        /// <summary>
        /// Definitive, InDefinite, Note and Temporary are labels only. A document's actual status
        /// must be held as data elsewhere. Calling code maps a stored status to one of these
        /// getters, for instance with a switch over the stored value.
        /// </summary>
        public string Definitive { get; }

        public string InDefinite { get; }

        public string Note { get; }

        public string NoTracking { get; }

        public string NumberBarcode { get; }

        public string OpeningDocument { get; }

        public string Temporary { get; }

        public string Finalize { get; }

        public string Finalized { get; }

        public string NotFinalized { get; }

        public string WeightBarcode { get; }

        public string AccountBalance { get; }

        public string Align { get; }

        public string CopyCurrentRow { get; }

        public string CopyFieldValueFromPreviousRow { get; }

        public string DeleteCurrentRow { get; }

        public string DisplayAccountTurnover { get; }

        public string ExchangeDebtorAndCreditor { get; }

        public string InsertNewRow { get; }

        public string Rial { get; }

        public string Female { get; }

        public string Male { get; }

        /// <summary>
        /// The name begins with an underscore, which C# allows in identifiers. Callers must write
        /// it exactly, as in translate._True. Dropping the underscore names a different member, and
        /// no such member is declared here.
        /// </summary>
        public string _True { get; }

        public string Legal { get; }

        public string Serial { get; }

        public string Part { get; }

        public string ExpireDate { get; }

        public string CustomMade { get; }

        public string Other { get; }

        public string AllItems { get; }

        //--------------------------------------
        //------UserCodes------------------------


        public string LoginFailed { get; }
        public string SuccessfulLogin { get; }
        // ------------------------

        public string ChangeUserPassword { get; }
        public string ChangeUserPasswordWasSuccessful { get; }

        // ------------------------

        public string ValtelixCloudSoftware { get; }
        // ------------------------

        public string DeleteAllInformation { get; }
        // ------------------------

        public string InsertUser { get; }
        /// <summary>
        /// For users, each action has an action getter here and a matching WasSuccessful getter,
        /// with a failure text among the Error members further down. Adding one more action in the
        /// same style means adding several getters at once. Every implementation must then return
        /// text for all of them before the project compiles again.
        /// </summary>
        public string EditUser { get; }
        public string DeleteUser { get; }
        public string ChangeUserImage { get; }
        public string ChangeUserSignature { get; }
        public string InsertUserWasSuccessful { get; }
        public string EditUserWasSuccessful { get; }
        public string DeleteUserWasSuccessful { get; }
        public string ChangeUserImageWasSuccessful { get; }
        public string ChangeUserSignatureWasSuccessful { get; }
        // ------------------------


        public string InsertBulletinWasSuccessful { get; }
        // ------------------------


        public string EditBulletinWasSuccessful { get; }
        // ------------------------


        public string DeleteBulletinWasSuccessful { get; }
        // ------------------------


        public string FundCheckWithNumber { get; }
        // ------------------------


        public string PayCheckWithNumber { get; }
        // ------------------------


        public string ChangeFiscalYear { get; }
        public string ChangeFiscalYearWasSuccessful { get; }
        // ------------------------



        public string InsertCurrencyWasSuccessful { get; }
        // ------------------------

        public string DeleteCurrencyWasSuccessful { get; }
        // ------------------------



        public string InsertCurrencyRateWasSuccessful { get; }
        // ------------------------

        public string EditCurrencyRateWasSuccessful { get; }
        // ------------------------

        public string DeleteCurrencyRateWasSuccessful { get; }
        // ------------------------


        public string InsertCustomerGroupOperationWasSuccessful { get; }
        // ------------------------

        public string EditCustomerGroupOperationWasSuccessful { get; }
        // ------------------------

        public string DeleteCustomerGroupOperationWasSuccessful { get; }
        // ------------------------

        public string DeleteCustomer { get; }
        public string DeleteCustomerWasSuccessful { get; }
        // ------------------------



        public string InsertBranch { get; }
        public string EditBranch { get; }
        public string DeleteBranch { get; }
        public string InsertBranchWasSuccessful { get; }
        public string EditBranchWasSuccessful { get; }
        public string DeleteBranchWasSuccessful { get; }
        public string ChangeActiveBranchForUser { get; }
        // ------------------------


        public string InsertRole { get; }
        public string EditRole { get; }
        public string DeleteRole { get; }
        public string InsertRoleWasSuccessful { get; }
        // ------------------------

        public string Backup { get; }
        public string BackupingOperationWasSuccessful { get; }
        public string BackupingInformationSuccessfullyRestor { get; }
        // ------------------------
        public string SystemUpdate { get; }
        public string SystemUpdateWasSuccessful { get; }

        public string AddColumnToTable { get; }
        public string AddRelationBetweenTable { get; }

        public string ExecuteDatabaseCommands { get; }
        // ------------------------

        public string GeneralSoftwareChanges { get; }
        public string AddTable { get; }
        // ------------------------

        public string DatabaseChanges { get; }

        public string UpdateCompanyInfo { get; }
        public string UpdateCompanyInfoWasSuccessful { get; }
        // ------------------------

        public string Open { get; }
        public string To { get; }
        public string Buy { get; }
        // ------------------------

        public string Close { get; }

        //----------------------

        public string NoDiscount { get; }

        // ------------------------


        public string BankCode { get; }
        public string CheckNumber { get; }

        // رابطین پرداخت و دریافت

        public string CustomerName { get; }

        //رابط فاکتور

        public string InvoiceType { get; }
        public string Price { get; }
        // ------------------------


        public string PostalCode { get; }
        // ------------------------


        public string Mobile { get; }
        // ------------------------


        public string Email { get; }
        // ------------------------


        public string Address { get; }
        // ------------------------


        public string Intermediary { get; }
        // ------------------------


        public string Manufacturer { get; }
        // ------------------------


        public string Model { get; }
        // ------------------------


        public string ProductId { get; }
        /// <summary>
        /// ProductId through ProductGroups are declared with no blank lines between them. That
        /// spacing means nothing to the compiler, and the contract places no order on reading them.
        /// </summary>
        public string ProductName { get; }
        public string ProductBarcode { get; }
        public string ProductGroupCode { get; }
        public string ProductUnit { get; }
        public string InsertProduct { get; }
        public string EditProduct { get; }
        public string DeleteProduct { get; }
        public string InsertProductGroup { get; }
        public string EditProductGroup { get; }
        public string DeleteProductGroup { get; }
        public string ProductGroups { get; }
        // ------------------------
        public string TafsilId { get; }
        public string TafsilGroupCode { get; }
        public string ProvinceCode { get; }
        public string CityCode { get; }
        // ------------------------


        public string PurchasePrice { get; }
        public string SalePrice { get; }
        public string Sale { get; }
        public string Tel { get; }
        public string TrackingCode { get; }
        // ------------------------


        public string Shelf { get; }
        // ------------------------

        public string Supplier { get; }
        // ------------------------

        public string Staff { get; }
        // ------------------------

        public string Warehouse { get; }
        // ------------------------

        public string ValueAdded { get; }
        /// <summary>
        /// HasAddedValue, NoAddedValue, WithoutAddedValue, ValueAddedWithinPrice and
        /// ValueAddedInPrice are five separate getters. Two of the pairs differ by a single word,
        /// so check which one a screen already reads before wiring another reader to a near twin.
        /// </summary>
        public string HasAddedValue { get; }
        public string NoAddedValue { get; }
        public string WithoutAddedValue { get; }
        public string ValueAddedWithinPrice { get; }
        public string ValueAddedInPrice { get; }
        // ------------------------


        public string ReceiveCash { get; }
        // ------------------------


        public string ReceivedCheck { get; }
        // ------------------------


        public string ReceiveType { get; }
        // ------------------------


        public string TotalReceived { get; }
        public string TotalReceivedCardReader { get; }
        // ------------------------


        public string TotalReceivedCash { get; }
        // ------------------------


        public string TotalReceivedCheck { get; }
        // ------------------------


        public string TotalReceivedCustomerCredit { get; }
        // ------------------------


        public string DetailReceivingCardReader { get; }
        // ------------------------


        public string DetailReceivingCash { get; }
        // ------------------------


        public string DetailReceivingCheck { get; }
        // ------------------------


        public string DetailReceivingCustomerCredit { get; }
        // ------------------------


        public string CashDeskUser { get; }
        // ------------------------


        public string ClosingCashDesk { get; }
        // ------------------------


        public string SalesCashDeskInitialInventory { get; }
        // ------------------------


        public string SumExpectedCashDeskAmount { get; }
        // ------------------------


        public string SumCashDeskCountedAmount { get; }
        // ------------------------


        public string SumCashDeskDisputedAmount { get; }
        // ------------------------


        public string TimeClosingCashRegister { get; }
        // ------------------------


        public string TimeOpenCashRegister { get; }
        // ------------------------


        public string ReturnOperationOfClosingCashDeskWasSuccessful { get; }
        // ------------------------


        public string ClosingCashDeskWasSuccessful { get; }
        // ------------------------


        public string ForReceiveCashFromSettlementOfCashDeskWithNumber { get; }
        // ------------------------


        public string ForReceiveCheckFromSettlementOfStoreCashDeskWithNumber { get; }
        // ------------------------


        public string ForDepositToCardReaderBankOfStoreCashDeskWithNumber { get; }
        // ------------------------


        public string IssuedFromSalesSystemToClosingStoreCashDeskWithNumber { get; }
        // ------------------------


        public string IssuedFromTrsSystemToClosingStoreCashDeskWithNumber { get; }
        // ------------------------


        public string IssuedFromSalesSystemForClosingCashDeskOfReturnSalesDocuments { get; }
        // ------------------------


        public string ForPaymentFromCashDeskForReturnCashDeskSalesWithNumber { get; }
        // ------------------------
        public string InsertStore { get; }
        // ------------------------
        public string EditStore { get; }
        // ------------------------
        public string DeleteStore { get; }
        // ------------------------
        public string ForInventoryOfFirstCourse { get; }
        // ------------------------
        public string ForClosingFinancialCourse { get; }
        // ------------------------

        public string InsertProductCreditInStore { get; }
        // ------------------------
        public string DeleteProductCreditInStore { get; }
        // ------------------------

        public string InsertProductCreditInStoreWasSuccessful { get; }
        // ------------------------

        public string DeleteProductCreditInStoreWasSuccessful { get; }
        // ------------------------
        public string InsertStoreHandling { get; }
        public string UpdateStoreHandling { get; }
        public string DeleteStoreHandling { get; }
        public string SuccessfullSaveStoreHandling { get; }
        public string SuccessfullDeleteStoreHandling { get; }
        public string UpdateTag { get; }
        public string IssuedFromBuySellAndWarehouseSystem { get; }
        public string ChangeDocumentsState { get; }
        public string InsertUnit { get; }
        public string EditUnit { get; }
        public string DeleteUnit { get; }
        public string InsertShoppingCenter { get; }
        public string EditShoppingCenter { get; }
        public string DeleteShoppingCenter { get; }
        public string InsertDocumentType { get; }
        public string EditDocumentType { get; }
        public string DeleteDocumentType { get; }

        /// <summary>
        /// CurrentAssets through ShareHolders are plain labels. If code shows them in a fixed
        /// sequence, that sequence must be written in that code, because nothing here groups or
        /// orders them.
        /// </summary>
        public string CurrentAssets { get; }
        public string NonCurrentAssets { get; }
        public string CurrentLiabilities { get; }
        public string NonCurrentLiabilities { get; }
        public string ShareHolders { get; }

        public string TemporaryAccount { get; }
        public string DisciplinaryAccounts { get; }
        public string Accounts { get; }

        public string Group { get; }

        public string CostCenters { get; }

        public string Active { get; }

        public string InActive { get; }

        public string RegisterNumeral { get; }

        public string RegisterWithSettlement { get; }

        public string NotApproved { get; }

        public string RemainingBefor { get; }

        public string InEffective { get; }

        public string InEffectiveInProfitAndLoss { get; }

        public string ValtelixDefaultPattern { get; }

        public string RegistrationFromSubsystem { get; }

        /// <summary>
        /// Credit, CreditorInProfitAndLoss, CreditorDuringThePeriod and CreditCreditCeiling are
        /// matched by Debt and the three Debtor members that follow. The contract does not pair
        /// them. If the two sides must read alike, a change to one side's text has to be repeated
        /// on the other by hand.
        /// </summary>
        public string Credit { get; }

        public string CreditorInProfitAndLoss { get; }

        public string CreditorDuringThePeriod { get; }

        public string CreditCreditCeiling { get; }

        public string Debt { get; }

        public string DebtorDuringThePeriod { get; }

        public string DebtorInProfitAndLoss { get; }

        public string DebtCreditCeiling { get; }

        /// <summary>
        /// Insert, Edit and Delete getters exist for each account level. Format_ variants with the
        /// same actions appear later. Code that needs a name or number inside the message must read
        /// a Format_ member and fill it in, because these getters cannot take the value.
        /// </summary>
        public string InsertAccountGroup { get; }
        public string EditAccountGroup { get; }
        public string DeleteAccountGroup { get; }

        public string InsertTotalAccount { get; }
        public string EditTotalAccount { get; }
        public string DeleteTotalAccount { get; }

        public string InsertMoainAccount { get; }
        public string EditMoainAccount { get; }
        public string DeleteMoainAccount { get; }

        public string InsertStandardSummery { get; }
        public string EditStandardSummery { get; }
        public string DeleteStandardSummery { get; }

        public string InsertStandardSummeryWasSuccessful { get; }
        public string EditStandardSummeryWasSuccessful { get; }
        public string DeleteStandardSummeryWasSuccessful { get; }

        public string AllMoains { get; }
        public string ConfirmationOfNumericalControl { get; }

        public string ForCurrencyExchange { get; }
        // ------------------------
        public string CurrencyExchangeDocument { get; }
        // ------------------------
        public string FloatingAccount { get; }
        public string FloatingTafsils { get; }
        // ------------------------
        public string Tafsils { get; }
        // ------------------------
        public string InsertTafsil { get; }
        public string EditTafsil { get; }
        public string DeleteTafsil { get; }
        // ------------------------
        public string TotalAccount { get; }
        // ------------------------


        public string InsertBankConflict { get; }
        public string EditBankConflict { get; }
        public string DeleteBankConflict { get; }

        public string InsertBankTurnoverList { get; }

        public string InsertBankConflictRelation { get; }
        public string DeleteBankConflictRelation { get; }

        public string InsertBankConflictWasSuccessful { get; }
        public string EditBankConflictWasSuccessful { get; }
        public string DeleteBankConflictWasSuccessful { get; }
        public string InsertBankTurnoverListWasSuccessful { get; }
        public string InsertBankConflicRelationtWasSuccessful { get; }
        public string DeleteRelationtWasSuccessful { get; }

        // ------------
        public string DeleteAccountingDocument { get; }
        // ------------------------

        public string InsertNewAccountingDocument { get; }
        // ------------------------


        public string SplitDocumentWithNumber { get; }
        // ------------------------


        public string CombineDocuments { get; }
        // ------------------------


        public string FinalizeDocuments { get; }
        // ------------------------


        public string TransferAccounts { get; }
        // ------------------------


        public string ConvertTemporaryToDefinitiveDocument { get; }
        // ------------------------


        public string ConvertDefinitiveToTemporaryDocument { get; }
        // ------------------------


        public string InsertDocumentAsNoteWasSuccessful { get; }
        // ------------------------


        public string InsertDocumentAsTemporaryWasSuccessful { get; }
        // ------------------------


        public string InsertDocumentAsDefinitiveWasSuccessful { get; }
        // ------------------------


        public string SplitDocumentOperationWasSuccessful { get; }
        // ------------------------


        public string CombineDocumentOperationWasSuccessful { get; }
        // ------------------------


        public string FinalizeDocumentWasSuccessful { get; }
        // ------------------------


        public string TransferAccountsWasSuccessful { get; }
        // ------------------------


        public string CreateCommercialBookWasSuccessful { get; }
        // ------------------------


        public string DeleteCommercialBookWasSuccessful { get; }
        // ------------------------


        public string ConfirmCommercialBookWasSuccessful { get; }
        // ------------------------


        public string RetConfirmCommercialBookWasSuccessful { get; }
        // ------------------------


        public string ConvertTemporaryToDefinitiveDocumentOperationWasSuccessful { get; }
        // ------------------------


        public string ConvertDefinitiveToTemporaryDocumentOperationWasSuccessful { get; }
        // ------------------------

        public string MaxDocCountLimit { get; }
        /// <summary>
        /// These five getters return text only; they hold no numeric limit. A check that compares a
        /// count against a maximum has to get that maximum from somewhere else and use these
        /// members only for the words it shows.
        /// </summary>
        public string MaxAnDocCountLimit { get; }
        public string MaxPayReceiveCountLimit { get; }
        public string MaxFactorCountLimit { get; }
        public string MaxSalaryWageCountLimit { get; }

        public string DeleteReferenceDocument { get; }
        // ------------------------


        public string CofirmReferenceDocument { get; }
        // ------------------------


        public string InsertNewReferenceDocument { get; }
        // ------------------------


        public string InsertReferenceDocumentWasSuccessful { get; }
        // ------------------------


        public string DeleteReferenceDocumentWasSuccessful { get; }
        // ------------------------
        public string ForOpeningAccount { get; }
        // ------------------------
        public string ForOpeningYear { get; }
        // ------------------------
        public string ForClosingAccount { get; }
        // ------------------------
        public string ForClosingPermanentAccount { get; }
        // ------------------------

        public string InsertDiscountList { get; }
        public string EditDiscountList { get; }
        public string DeleteDiscountList { get; }

        public string InsertPriceListWasSuccessful { get; }
        public string RenamePriceListWasSuccessful { get; }

        public string InsertDiscountListWasSuccessful { get; }
        public string ConfirmStoreDocument { get; }
        public string ReturnOfConfirmStoreDocument { get; }
        public string ConfirmStoreDocumentWasSuccessful { get; }
        public string ReturnOfConfirmStoreDocumentWasSuccessful { get; }
        public string MakeRialStoreDocument { get; }
        public string MakeRialStoreDocumentWasSuccessful { get; }
        public string DeleteRialStoreDocumentWasSuccessful { get; }
        public string DeleteRialStoreDocumentFromDate { get; }

        public string InsertValueAdded { get; }
        public string EditValueAdded { get; }
        public string DeleteValueAdded { get; }
        public string ForDiscount { get; }
        public string ForTax { get; }
        public string ForServices { get; }
        public string ForToll { get; }
        public string ForRound { get; }
        public string InsertValueAddedWasSuccessful { get; }
        public string EditValueAddedWasSuccessful { get; }
        public string DeleteValueAddedWasSuccessful { get; }
        // ------------------------


        public string IssuedFromStoreSystem { get; }
        // ------------------------


        public string IssuedFromSalarySystem { get; }
        /// <summary>
        /// Behalf, From and Number can be joined by a caller with + to build one message, but the
        /// word order is then fixed in that caller's code. A single text passed to string.Format
        /// keeps the word order inside the text itself.
        /// </summary>
        public string Behalf { get; }
        public string From { get; }
        public string Number { get; }
        public string Irani { get; }
        public string Normal { get; }
        public string DeleteTreasuryDocument { get; }
        // ------------------------

        public string IssuedFromPaymentReceiptSystem { get; }
        // ------------------------


        public string ReceiveCashToAccount { get; }
        public string PaymentCashToAccount { get; }
        public string DepositToBankFromAccount { get; }
        public string PaymentFromBankToAccount { get; }
        public string ReceivedCheckFromAccount { get; }
        public string PaymentCheckToAccount { get; }
        public string DueDate { get; }
        public string ReceivedOtherItems { get; }
        public string PaymentOtherItems { get; }
        public string ForRegisterDebtDeclaration { get; }
        public string ForRegisterCreditDeclaration { get; }
        public string AccountSide { get; }
        // ------------------------

        public string InDate { get; }
        // ------------------------


        public string CardReader { get; }
        // ------------------------


        public string IsertBank { get; }
        public string EditBank { get; }
        public string DeleteBank { get; }
        public string InsertFunder { get; }
        public string EditFunder { get; }
        public string DeleteFunder { get; }
        public string InsertFunderType { get; }
        public string EditFunderType { get; }
        public string DeleteFunderType { get; }

        public string InsertFundDocument { get; }
        public string DeleteFundDocument { get; }
        public string ChangeFundDocumentState { get; }
        public string DeleteAccountFundDocument { get; }
        // ------------------------


        public string Confirmed { get; }
        // ------------------------


        public string NotConfirmed { get; }
        // ------------------------

        public string InsertCheckbook { get; }
        public string EditCheckbook { get; }
        public string DeleteCheckbook { get; }
        // ------------------------


        public string Issued { get; }
        // ------------------------


        public string NotIssued { get; }
        // ------------------------

        public string InsertCostIncome { get; }
        public string EditCostIncome { get; }
        public string DeleteCostIncome { get; }
        public string InsertCashDesk { get; }
        public string EditCashDesk { get; }
        public string DeleteCashDesk { get; }
        public string NewCashDesk { get; }
        // ------------------------


        public string CashTransfer { get; }
        public string InsertAccountFundDocument { get; }
        // ------------------------

        public string RegisterOperationWasSuccessful { get; }
        public string EditOperationWasSuccessful { get; }
        public string DeleteOperationWasSuccessful { get; }
        public string DeleteFundDocumentWasSuccessful { get; }
        public string DeleteAccountFundDocumentWasSuccessful { get; }
        public string InsertAccountFundDocumentWasSuccessful { get; }
        public string InsertFundDocumentWasSuccessful { get; }
        public string InsertCheckbookWasSuccessful { get; }
        public string EditCheckbookWasSuccessful { get; }
        public string DeleteCheckbookWasSuccessful { get; }
        public string CashTransferOperationWasSuccessful { get; }
        public string EditCashTransferOperationWasSuccessful { get; }
        public string ChangeStateTrsDocument { get; }
        public string CheckOperationWasSuccessful { get; }
        // ------------------------
        // leval education

        public string NoDiploma { get; }
        /// <summary>
        /// NoDiploma through Postdoctoral are separate strings with no numeric value attached. Any
        /// ranking or stored code for these levels must come from elsewhere. Comparing the returned
        /// text would tie the logic to wording that can change whenever entries are loaded.
        /// </summary>
        public string Diploma { get; }
        public string Associate { get; }
        public string Bachelor { get; }
        public string Master { get; }
        public string Doctorate { get; }
        public string Postdoctoral { get; }


        // leval IsHave

        public string Have { get; }
        public string NotHave { get; }
        // ------------------------

        public string InsertContractTypeWasSuccessful { get; }
        public string EditContractTypeWasSuccessful { get; }
        public string DeleteContractTypeWasSuccessful { get; }
        public string DeleteRevenueWasSuccessful { get; }
        public string InsertContractDetailWasSuccessful { get; }
        public string EditContractDetailWasSuccessful { get; }
        public string DeleteContractDetailWasSuccessful { get; }
        public string InsertInsuranceJobWasSuccessful { get; }
        public string EditInsuranceJobWasSuccessful { get; }
        public string DeleteInsuranceJobWasSuccessful { get; }
        public string InsertEducationWasSuccessful { get; }
        public string EditEducationWasSuccessful { get; }
        public string DeleteEducationWasSuccessful { get; }
        public string InsertWorkshopWasSuccessful { get; }
        public string EditWorkshopWasSuccessful { get; }
        public string DeleteWorkshopWasSuccessful { get; }
        public string InsertCostCenterWasSuccessful { get; }
        public string EditCostCenterWasSuccessful { get; }
        public string DeleteCostCenterWasSuccessful { get; }
        // ------------------------
        public string InsertPersonnelWasSuccessful { get; }
        public string EditPersonnelWasSuccessful { get; }
        public string DeletePersonnelWasSuccessful { get; }

        public string InsertOrganizationPositionWasSuccessful { get; }
        public string EditOrganizationPositionWasSuccessful { get; }
        public string DeleteOrganizationPositionWasSuccessful { get; }
        public string InsertRulingWasSuccessful { get; }
        public string EditRulingWasSuccessful { get; }
        public string DeleteRulingWasSuccessful { get; }

        public string InsertSalaryFactorWasSuccessful { get; }
        public string EditSalaryFactorWasSuccessful { get; }
        public string DeleteSalaryFactorWasSuccessful { get; }

        public string InsertTaxRateWasSuccessful { get; }
        public string EditTaxRateWasSuccessful { get; }
        public string DeleteTaxRateWasSuccessful { get; }

        public string InsertInsurRateWasSuccessful { get; }
        public string EditInsurRateWasSuccessful { get; }
        public string DeleteInsurRateWasSuccessful { get; }
        // ------------------------


        // ---------------------منت پیام حذف ورودی ها

        public string Format_AccountGroup_InsertSuccessfully { get; }
        public string Format_AccountGroup_EditSuccessfully { get; }
        public string Format_AccountGroup_DeleteSuccessfully { get; }

        public string Format_TotalAccount_InsertSuccessfully { get; }
        public string Format_TotalAccount_EditSuccessfully { get; }
        public string Format_TotalAccount_DeleteSuccessfully { get; }

        public string Format_MoainAccount_InsertSuccessfully { get; }
        public string Format_MoainAccount_EditSuccessfully { get; }
        public string Format_MoainAccount_DeleteSuccessfully { get; }

        /// <summary>
        /// Format_TafsilWithId_Deleted and Format_TafsilWithCode_Deleted are separate texts for the
        /// same action. A caller must read the one that matches the kind of key it holds, because
        /// the text cannot tell what kind of value it is given.
        /// </summary>
        public string Format_TafsilWithId_Inserted { get; }
        public string Format_TafsilWithId_Edited { get; }
        public string Format_TafsilWithId_Deleted { get; }
        public string Format_TafsilWithCode_Deleted { get; }

        public string Format_DocumentNumber_DeleteSuccessfully { get; }
        public string Format_DocumentNumber_EditSuccessfully { get; }
        public string Format_ReferenceDocumentWithNumbers_ConfirmSuccessfully { get; }
        public string Format_ReferenceDocumentWithNumbers_ReturnConfirmSuccessfully { get; }

        public string Format_Bank_InsertSuccessfully { get; }
        public string Format_Bank_EditSuccessfully { get; }
        public string Format_Bank_DeleteSuccessfully { get; }
        public string Format_CardReader_InsertSuccessfully { get; }
        public string Format_CardReader_EditSuccessfully { get; }
        public string Format_CardReader_DeleteSuccessfully { get; }

        /// <summary>
        /// The text is read at run time, so C# string interpolation with $"" cannot fill it. The
        /// caller must call string.Format, or a similar method, with this value as the format
        /// argument. Arguments bind to the indexes written in the text, not to the order of words
        /// in the member's name.
        /// </summary>
        public string Format_From_To_BehalfCashTransfer { get; }

        public string Format_Serial_Number_BehalfPaymentSummaryForm { get; }
        public string Format_Serial_Number_OfFundDocument { get; }

        /// <summary>
        /// The Codes and Serials variants here each come as a confirm text and a return-confirm
        /// text. A caller reporting several documents in one slot must join them into one string
        /// first. For example, string.Join(", ", codes) turns 3, 7 and 9 into "3, 7, 9".
        /// </summary>
        public string Format_DocumentsWithCodes_ConfirmSuccessfully { get; }
        public string Format_DocumentsWithCodes_ReturnConfirmSuccessfully { get; }
        public string Format_DocumentsWithSerials_ConfirmSuccessfully { get; }
        public string Format_DocumentsWithSerials_ReturnConfirmSuccessfully { get; }
        public string Format_Customer_InsertSuccessfully { get; }
        public string Format_CustomerWithCode_Edit { get; }

        /// <summary>
        /// DeleteSuccessfully and ProductCreatedSuccessfully sit among Format_ members without the
        /// prefix. Nothing in the contract marks any text as a format. The caller decides whether
        /// to pass a value through string.Format. A text with no placeholders comes back unchanged,
        /// and any extra arguments are ignored.
        /// </summary>
        public string DeleteSuccessfully { get; }
        public string ProductCreatedSuccessfully { get; }
        public string Format_Product_EditSuccessfully { get; }
        public string Format_ProductWithId_DeleteSuccessfully { get; }


        public string Format_ProductGroupCode_DeleteSuccessfully { get; }

        public string Format_ProductGroup_InsertSuccessfully { get; }
        public string Format_ProductGroup_EditSuccessfully { get; }

        public string Format_Store_InsertSuccessfully { get; }
        public string Format_Store_EditSuccessfully { get; }
        public string Format_Store_DeleteSuccessfully { get; }
        public string Format_Unit_InsertSuccessfully { get; }
        public string Format_Unit_EditSuccessfully { get; }
        public string Format_Unit_DeleteSuccessfully { get; }
        public string Format_ShoppingCenter_InsertSuccessfully { get; }
        public string Format_ShoppingCenter_EditSuccessfully { get; }
        public string Format_ShoppingCenter_DeleteSuccessfully { get; }
        public string Format_DocumentType_InsertSuccessfully { get; }
        public string Format_DocumentType_EditSuccessfully { get; }
        public string Format_DocumentTypeCode_DeleteSuccessfully { get; }

        public string Format_DiscountListCode_DeleteSuccessfully { get; }

        public string Format_Number_InsertSuccessfully { get; }
        /// <summary>
        /// Format_Number_InsertSuccessfullyV2 is a getter separate from
        /// Format_Number_InsertSuccessfully above it. The suffix is only part of the name, so the
        /// two texts may hold different placeholders. A caller switching from one to the other must
        /// recheck the arguments it passes.
        /// </summary>
        public string Format_Number_InsertSuccessfullyV2 { get; }

        public string Format_TreasuryDocumentNumber_RegisterSuccessfully { get; }
        public string Format_TreasuryDocumentNumber_EditSuccessfully { get; }

        public string Format_Document_WithNumber_InsertSuccessfully { get; }
        public string Format_Factor_WithNumber_EditSuccessfully { get; }
        public string Format_DocumentsWithSerials_DefinitiveSuccessfully { get; }
        public string Format_DocumentsWithSerials_ReturnDefinitiveSuccessfully { get; }



        /// <summary>
        /// If this text uses three indexes, the call must pass three arguments in the text's index
        /// order, for example document type at {0}, serial at {1} and product name at {2}. If the
        /// order is wrong, string.Format raises no error. The message just reads with its values
        /// swapped.
        /// </summary>
        public string Format_DocumentType_Serial_ProductName_ForCalculatingCostPrice { get; }


        /// <summary>
        /// If these texts are filled with amounts, string.Format uses the current culture unless
        /// the caller passes an IFormatProvider. Formatting 1234.5 with {0:N2} gives 1,234.50 under
        /// an English culture and other separators elsewhere. Callers that need one fixed form can
        /// pass CultureInfo.InvariantCulture.
        /// </summary>
        public string Format_PaymentPartAccArticleDebitSummary { get; }

        public string Format_DebitAccArticleSummary { get; }
        public string Format_CreditAccArticleSummary { get; }

        public string ForBankCommision { get; }

        public string ProductOrderCountAlarm { get; }
        public string AlarmChequeOutSummary { get; }

        public string AlarmChequeInSummary { get; }

        public string AlarmTicketSummary { get; }

        // ---------------------لیست کاربران

        public string UserNotAdmin { get; }
        // ------------------------

        public string UserNotYours { get; }
        // ------------------------

        public string UserNotExist { get; }
        // ------------------------

        public string UserNotFound { get; }
        // ------------------------

        public string UserNotValid { get; }
        // ------------------------

        public string UserAlreadyInvitedToCloud { get; }
        // ------------------------

        // ---------------------مودال کاربر- در کنسول مربتط به فرم لگین

        public string UserIdNotAvailablePleaseLoginAgain { get; }
        // ------------------------

        // ---------------------کد کاربری

        public string PleaseEnterYourName { get; }
        // ------------------------

        public string UserCodeNotEnter { get; }
        // ------------------------

        public string CurrentUserCannotBeDeleted { get; }
        // ------------------------

        public string UserHasTreasuryDocumentDeleteImposible { get; }
        // ------------------------

        public string UserHasInvoiceDeleteImposible { get; }
        // ------------------------
        // ---------------------نام کاربری

        public string UserNameIsRequired { get; }
        // ------------------------


        // ---------------------رمز عبور

        public string PasswordNotEntered { get; }
        // ------------------------

        public string PasswordIncorrect { get; }
        // ------------------------

        public string PasswordPolicy { get; }
        // ------------------------


        // ---------------------رمز عبور فعلی

        public string CurrentPasswordIncorrect { get; }
        // ------------------------

        public string PleaseEnterCurrentPassword { get; }
        // ------------------------

        public string PleaseEnterNewPassword { get; }
        // ------------------------

        public string NewPasswordAndItsRepetitionNotEqual { get; }
        // ------------------------

        public string NewAndCurrentPasswordsShouldNotBeTheSame { get; }
        // ------------------------
        // -----------



        public string PasswordForgottenCodeNotSent { get; }
        // ------------------------

        public string ThereIsProblemChangingThePassword { get; }
        // ------------------------


        // ---------------------نام کاربری و رمز عبور

        public string UserNameOrPasswordIncorrect { get; }
        // ------------------------

        public string UserNameOrPasswordNotEntered { get; }
        // ------------------------

        public string ReEnterYourPassword { get; }
        // ------------------------


        // ---------------------موبایل

        public string MobileIsRequired { get; }
        // ------------------------

        public string MobileIncorrect { get; }
        // ------------------------

        public string MobileNotRegistered { get; }
        // ------------------------

        public string MobileNotEntered { get; }
        // ------------------------

        public string UserMobileNotEntered { get; }
        // ------------------------


        public string UserMobileNotValid { get; }
        // ------------------------

        public string TarafHesabMobileNotEntered { get; }
        // ------------------------


        // ---------------------ایمیل

        public string EmailIncorrect { get; }
        // ------------------------


        // ---------------------ایمیل

        public string EmailNotValid { get; }
        // ------------------------


        // ---------------------بازگردانی حسابی که موبایلش حذف شده

        public string PleaseEnterYourMobile { get; }

        /// <summary>
        /// MobileNotValid and the other validity messages above return text only and validate
        /// nothing. The check that a mobile number, address or code is acceptable lives in calling
        /// code, which then reads one of these getters to report the result.
        /// </summary>
        public string MobileNotValid { get; }

        public string MobileAlreadyDefinedForAnotherUser { get; }
        // ------------------------


        public string DuplicateUserName { get; }

        public string MaxUserCountLimit { get; }
        // ---------------------کد تایید

        public string ValidationCodeIncorrect { get; }
        // ------------------------


        // ---------------------کد فعال سازی

        public string ValidationCodeInvalid { get; }
        // ------------------------


        // ---------------------کد دریافت شده

        public string ReceivedCodeIncorrect { get; }
        // ------------------------


        // ---------------------کد فعال سازی

        public string ActivationCodeInvalid { get; }
        // ------------------------


        // ---------------------کد امنیتی

        public string CaptchaIncorrect { get; }
        // ------------------------


        // ----------------------شماره گلدیس یا کد فعال سازی

        public string AuthenticationIDNotFound { get; }
        // ------------------------


        // ---------------------شماره گلدیس

        public string IdInvalid { get; }
        // ------------------------


        // ---------------------شماره گلدیس یا کد فعال سازی

        public string JustEnterCodeOrID { get; }
        // ------------------------


        // ---------------------شماره سریال کنسول

        public string SerialInvalid { get; }
        // ------------------------


        // ---------------------شماره سریال قفل

        public string LockSerialInvalid { get; }
        // ------------------------


        public string LockSerialAlreadyInstalledOnAnotherSystem { get; }

        public string ActivatingLockSerialHasError { get; }

        public string RecordingLockSerialInfoHasError { get; }
        // ------------------------


        // ---------------------نصب نشدن قفل سخت افزاری

        public string LockSerialNotInstall { get; }
        // ------------------------


        // ---------------------تاریخ

        public string DateExpired { get; }
        // ------------------------


        // ---------------------مقادیر و پیام هایی جدا مربوط به سیکیو ال

        public string InternetConnectionIsNotPossible { get; }

        public string YourOnlineOperationExpiredLoginAgain { get; }

        // ---------------------نسخه کاربری

        public string OnlyAllowedToUseAndroidVersion { get; }
        // ------------------------


        // ---------------------انتخاب فایل

        public string SelectFile { get; }
        // ------------------------

        public string DuplicateLanguage { get; }
        /// <summary>
        /// The connection and backup messages from here are plain strings. A caller that catches an
        /// exception and shows one of them to the user keeps the exception's own detail only if it
        /// logs or attaches that detail separately.
        /// </summary>
        public string UnableToConnectToServer { get; }
        public string ServerSettingsNotFound { get; }
        public string UnableRecoverBackupData { get; }
        public string UnableToBackup { get; }
        public string CouldNotConnectToDatabase { get; }

        // ------------------------------------------------------

        public string NoFiscalYearDefined { get; }
        // ------------------------

        public string ToCoordinateWithEducationalBookletEditDisabledByYou { get; }
        // ------------------------

        public string PleaseEnterFiscalYearCodeCorrectly { get; }
        // ------------------------

        public string PleaseEnterFiscalYearNameCorrectly { get; }
        // ------------------------

        public string PleaseEnterFiscalYearFromDateCorrectly { get; }
        // ------------------------

        public string PleaseEnterFiscalYearToDateCorrectly { get; }
        // ------------------------

        public string FiscalYearCodeMustLessOf32767 { get; }
        // ------------------------

        public string TheCodeEnteredForFiscalYearIsDuplicate_CodeAlreadyRegistered { get; }
        // ------------------------

        public string CannotDeactivateCurrentFiscalYear { get; }
        // ------------------------

        public string FiscalYearNotEnterCorrectly { get; }
        // ------------------------

        public string CurrentFiscalYearDeleteImpossible { get; }
        // ------------------------

        public string SystemMustHaveAtLeastOneCurrentFiscalYear_DeleteImpossible { get; }
        // ------------------------

        public string FiscalYearHasAlreadyBeenUsed_DeleteImpossible { get; }

        // ------------------------------------------------------
        public string PleaseEnterCurrencyNameCorrectly { get; }
        // ------------------------

        public string PleaseEnterDecimalCountCurrencyCorrectly { get; }
        // ------------------------

        public string SystemMustHaveOneBaseCurrency { get; }
        // ------------------------

        public string SystemMustHaveOneBaseCurrencySynchronically { get; }
        // ------------------------


        public string InCaseOfEditBaseCurrencyOrSelectAnotherCurrencyAsBaseCurrencySystemShouldNotHaveDocument { get; }
        // ------------------------
        public string SystemMustHaveAtLeastOneCurrency { get; }
        // ------------------------

        public string ForThisCurrencyExchangeRateDefined_DeleteImpossible { get; }
        // ------------------------

        public string ForThisCurrencyTafsilDefined_DeleteImpossible { get; }
        // ------------------------

        public string EnterCustomerGroupName { get; }
        // ------------------------

        public string EnteredCustomerGroupNameIsDuplicateAndAlreadyRegisteredInSystem { get; }
        // ------------------------

        public string EnteredCustomerGroupCodeIsDuplicate { get; }
        // ------------------------

        public string CustomerGroupCodeNotEntered { get; }
        // ------------------------

        public string CustomerGroupHasAlreadyUse_DeleteImpossible { get; }
        // ------------------------

        public string CustomerCodeNotEnteredCorrectly { get; }
        // ------------------------

        public string ChangeCustomerNameNoAccess { get; }
        // ------------------------

        public string PleaseEnterCustomerNameCorrectly { get; }
        // ------------------------

        public string EnterCustomerCodeCorrectly { get; }
        // ------------------------

        public string EnteredCustomerCodeNotExistInCustomerGroupList { get; }
        // ------------------------

        public string EnterEmailCorrectly { get; }
        // ------------------------


        public string NationalCodeInvalid { get; }
        // ------------------------

        public string NationalIdInvalid { get; }
        // ------------------------

        public string PostalCodeInvalid { get; }
        // ------------------------

        // ------------------------------------------------

        public string TafsilGroupCodeNotEnteredCorrectly { get; }
        // ------------------------

        public string CustomerCodeUsedInInvoices_DeleteImpossible { get; }
        // ------------------------

        public string CustomerCodeUsedInIssuedChecks_DeleteImpossible { get; }
        // ------------------------

        public string CustomerItCirculatesInReceivePaymentSystem_DeleteImpossible { get; }
        // ------------------------

        public string CustomerUsedInFunderSystem_DeleteImpossible { get; }
        // ------------------------

        public string CustomerSetAsDefaultClient_DeleteImpossible { get; }
        // ------------------------

        public string CustomerUsedInUserDefinition_DeleteImpossible { get; }
        // ------------------------


        public string EnteredCustomerNameIsDuplicate { get; }
        // ------------------------

        public string EnteredNationalCodeIsDuplicate { get; }
        // ------------------------

        public string EnteredMobileIsDuplicate { get; }
        // ------------------------


        public string NationalCodeIsDuplicate { get; }
        // ------------------------


        public string CantDeleteCustomerForMarketer { get; }
        // ------------------------

        public string BranchNameNotEnteredCorrectly { get; }
        // ------------------------

        public string BranchCodeNotEnteredCorrectly { get; }
        // ------------------------

        public string BranchCodeNotEntered { get; }
        // ------------------------


        public string RoleCodeNotEntered { get; }
        // ------------------------

        public string RoleCodeNotValid { get; }
        // ------------------------

        public string RoleCodeAssignedToUser_DeleteImpossible { get; }
        // ------------------------

        public string InvalidBackupPath { get; }
        // ------------------------

        public string DuplicateGroupName { get; }
        public string UnableToDeleteFeature { get; }
        public string NotPossibleEditStoreDocument { get; }
        // ------------------------

        public string AccountNumberMustBeSingleDigit { get; }
        // ------------------------

        public string AccountNumberNotEntered { get; }
        // ------------------------

        public string AccountNameNotEntered { get; }
        // ------------------------

        public string AccountGroupCodeInvalid { get; }
        // ------------------------



        public string TotalAccountNameNotEntered { get; }
        // ------------------------

        public string TotalAccountCodeNotEntered { get; }
        // ------------------------

        public string TotalAccountCodeMustBeThreeDigitAndStartWithYourGroupCode { get; }
        // ------------------------



        public string MoainCodeNotEntered { get; }
        // ------------------------

        public string MoainAccountNameNotEntered { get; }
        // ------------------------

        public string MoainAccountCodeNotEntered { get; }
        // ------------------------

        public string MoainAccountCodeMustBeSixDigitAndStartWithYourToal { get; }
        // ------------------------

        public string PleaseEnterTafsilNameCorrectly { get; }
        // ------------------------

        public string TafsilIdNotEnteredCorrectly { get; }
        // ------------------------

        public string PleaseEnterTafsilGroup { get; }
        // ------------------------

        public string GroupEnteredInvalid { get; }
        // ------------------------

        public string PreviousTafsilIDNotEnteredCorrectly { get; }
        // ------------------------

        public string EntereTafsilIdOrCode { get; }
        // ------------------------

        public string TafsilIdNotRegisteredInSystem { get; }
        // ------------------------

        public string FiscalYearInvalid { get; }
        // ------------------------

        public string YearMonthRangeAlreadyDefined { get; }
        // ------------------------

        public string YearMonthMustBeEqualLessThanEnd { get; }
        // ------------------------

        public string FiscalYearEnteredInvalid { get; }
        // ------------------------

        public string PleaseEnterDescription { get; }
        // ------------------------

        public string DescriptionCodeIncorrect { get; }
        // ------------------------

        public string DocumentNotSelectedForDelete { get; }
        // ------------------------

        public string DocumentFiscalYearNotSelectedCorrectly { get; }
        // ------------------------

        public string RequestingSystemInvalid { get; }
        // ------------------------

        public string DocumetCodeEnteredInvalid { get; }
        // ------------------------

        public string DocumetStateEnteredInvalid { get; }
        // ------------------------

        public string DocumentSystemInvalid { get; }
        // ------------------------

        public string DocumentStatusInvalid { get; }
        // ------------------------

        public string DocumentRegistrationDateInvalid { get; }
        // ------------------------

        public string DocumentIsNotLevel { get; }
        // ------------------------

        public string EachDoubleDocumentMustContainAtLeastTwoArtikle { get; }
        // ------------------------

        public string NoDocumentSelectedForConversion { get; }
        // ------------------------

        public string NoRecordSelectedForSplit { get; }
        // ------------------------

        public string ForSplitDocumentAtLeast2RowsMustSelected { get; }
        // ------------------------

        public string OnlyDocumentsRelatedToAccountingSystemCanSplit { get; }
        // ------------------------

        public string DocumentIsInFinalCondition_ChangeImpossible { get; }
        // ------------------------

        public string SelectedArtikleAreNotAligned { get; }
        // ------------------------

        public string AfterSplitDocumentOriginalDocumentMustHaveAtLeast2Articles { get; }
        // ------------------------

        public string NoDocumentSelectedToCombine { get; }
        // ------------------------

        public string AtLeastDocumentSelectedToCombineTheDocumentMustBe2Items { get; }
        // ------------------------

        public string AllDocumentsMustHaveSameStatusDateAndAccountingSystem { get; }
        // ------------------------

        public string ANumberOfDocumentsImportedBeforeRangeHaveNotBeenFinalized { get; }
        // ------------------------

        public string ThereIsNoteDocumentInSelectedRange_FinalizeImpossible { get; }
        // ------------------------

        public string ThereIsNoDocumentForFinalizeInThisRangeDate { get; }
        // ------------------------

        public string PleaseSpecifyOriginMoain { get; }
        // ------------------------

        public string PleaseSpecifyDestinationMoain { get; }
        // ------------------------

        public string ANumberOfSelectedAccountDocumentsHaveCertainOrFinalized_TransferImpossible { get; }
        // ------------------------

        public string OriginAndDestinationMoainMustHaveSimilarLinkFromTafsil { get; }
        // ------------------------

        public string DocumentRegistrationDateNotEnteredCorrectly { get; }
        // ------------------------

        public string NotAllSelectedDocumentsAreInNoteStatus { get; }
        // ------------------------

        public string NotAllSelectedDocumentsAreInTemporaryStatus { get; }
        // ------------------------

        public string NotAllSelectedDocumentsAreInDefinitiveStatus { get; }
        // ------------------------

        public string ImpossibleConvertDocumentFromSystemsOtherThanAccountingToNote { get; }
        // ------------------------

        public string NoExistsDocumentInCurrentYear { get; }
        // ------------------------

        public string TafsilBankCodeNotSelected { get; }
        // ------------------------

        public string MoainBankCodeNotSelected { get; }
        // ------------------------

        public string LastRemainedNotEnteredCorrectly { get; }
        // ------------------------

        public string StartConflictDateNotEnteredCorrectly { get; }
        // ------------------------

        public string BankConflictCodeNotEnteredCorrectly { get; }
        // ------------------------

        public string SelectedRecordHasBankTurnover_DeleteImpossible { get; }
        // ------------------------

        public string ThereIsNoRecordForRecordingInformation { get; }
        // ------------------------


        public string StartConflictDateNotEnteredCorrectlyInBankDefinition { get; }
        // ------------------------

        public string InsertOnewayRelationshipAtTheSameTimeATableMustBeSelected { get; }
        // ------------------------


        public string SumOfCreditorAndDebtorAmountOfListNotEqual { get; }
        // ------------------------

        public string SumOfCreditorAndDebtorAmountOfOfficeNotEqual { get; }
        // ------------------------


        public string SumOfCreditorListAndDebtorOfficeAreNotEqual { get; }
        // ------------------------

        public string SumOfDebtorListAndCreditorOfficeAreNotEqual { get; }
        // ------------------------

        public string NoDocumentSelected { get; }
        // ------------------------

        public string ConflictDateNotValid { get; }
        // ------------------------

        public string CodeOfCashDeskOrBankNotEnteredCorrectly { get; }
        // ------------------------

        public string TreasuryDocumentSerialInvalid { get; }
        // ------------------------

        public string NoDocumentSelectedToDelete { get; }
        // ------------------------

        public string NoOperationalRegisteredForTreasuryDocument { get; }
        // ------------------------

        public string DocumentDateInvalid { get; }
        // ------------------------

        public string DocumentNumberIsDuplicate { get; }
        // ------------------------

        public string DocumentFiscalYearInconsistentWithSystemFiscalYear { get; }
        // ------------------------

        public string DocumentDateNotInFiscalYear { get; }
        // ------------------------

        public string TreasuryDetailsNotEntered { get; }
        // ------------------------

        public string NoRowForRegister { get; }
        // ------------------------

        public string DocumentPriceInvalid { get; }
        // ------------------------

        public string NoCommissionMoain { get; }
        // ------------------------

        public string TrsTrackingCodeNotValid { get; }
        // ------------------------

        public string NoCashDeskGauranteeMoain { get; }
        // ------------------------


        public string CheckbookBankDefinedIncorrect { get; }
        // ------------------------

        public string NoDocumentSelectedForOperation { get; }
        // ------------------------

        public string EnteredCodeIsDuplicate { get; }
        // ------------------------


        public string EnteredCardReaderName { get; }
        // ------------------------

        public string EnterBankAccountNameCorrectly { get; }
        // ------------------------

        public string EnterCurrencyTypeCorrectly { get; }
        // ------------------------

        public string PleaseSelectBankAndBranchCurrently { get; }
        // ------------------------

        public string BankCodeNotEnteredForEdit { get; }
        // ------------------------

        public string CardReaderCodeNotEnteredForEdit { get; }
        // ------------------------

        public string EnteredBankAccountNameCorrectly { get; }
        // ------------------------

        public string EnteredCardReaderNameCorrectly { get; }
        // ------------------------


        public string BankCodeNotEnteredCorrectly { get; }
        // ------------------------

        public string FunderNameNotEnteredCorrectly { get; }
        // ------------------------

        public string FunderCodeNotEnteredCorrectly { get; }
        // ------------------------

        public string FunderCodeIsDuplicate { get; }
        // ------------------------

        public string FunderTarafHesabNotEnteredCorrectly { get; }
        // ------------------------

        public string FunderMoainNotEnteredCorrectly { get; }
        // ------------------------

        public string FunderTypeNameNotEnteredCorrectly { get; }
        // ------------------------

        public string FunderTypeCodeNotEnteredCorrectly { get; }
        // ------------------------

        public string SerialDocumentNotEnteredCorrectly { get; }
        // ------------------------

        public string EnteredSerialDocumentNotHaveAccountDocument { get; }
        // ------------------------


        public string FunderNotEnteredCorrectly { get; }
        // ------------------------

        public string DocumentDateNotEnteredCorrectly { get; }
        // ------------------------

        public string DocumentDescriptionNotEnteredCorrectly { get; }
        // ------------------------

        public string CheckbookNameNotEnteredCorrectly { get; }
        // ------------------------

        public string CheckbookCodeNotEnteredCorrectly { get; }
        // ------------------------

        public string AccountNameNotEnteredCorrectly { get; }
        // ------------------------

        public string FromNumberNotEnteredCorrectly { get; }
        // ------------------------

        public string ToNumberNotEnteredCorrectly { get; }
        // ------------------------

        public string CheckPrintingFormNotEnteredCorrectly { get; }
        // ------------------------


        public string NameNotEnteredCorrectly { get; }
        // ------------------------

        public string TotalAccountNotEnteredCorrectly { get; }
        // ------------------------

        public string IdDuplicate { get; }
        // ------------------------

        public string CodeNotEnteredCorrectly { get; }
        // ------------------------

        // ---------------------مقادیر خزانه

        public string PleaseEntereCashDeskName { get; }
        // ------------------------

        public string PleaseEntereCashDeskCode { get; }
        // ------------------------

        public string CashDeskCodeNotEnteredCorrectly { get; }
        // ------------------------

        public string ForCashDesk_IssuedReceivePaymentDocument_DeleteImpossible { get; }
        // ------------------------

        public string DdocumetCodeNotEnteredCorrectly { get; }
        // ------------------------

        public string CashDeskOrTransmitterBankNotEntered { get; }
        // ------------------------

        public string CashDeskOrTransceiverBankNotEntered { get; }
        // ------------------------

        public string CashDeskOrBankCantTransmitterSameTime { get; }
        // ------------------------

        public string CashDeskOrBankCantTransceiverSameTime { get; }
        // ------------------------

        public string SourceAndDestinationAccountsCantBeTheSame { get; }
        // ------------------------

        public string CashDeskTransmitterNotExist { get; }
        // ------------------------

        public string BankTransmitterNotExist { get; }
        // ------------------------

        public string CashDeskTransceiverNotExist { get; }
        // ------------------------

        public string BankTransceiverNotExist { get; }
        // ------------------------

        public string CashDeskNotExist { get; }
        // ------------------------

        public string CashDeskNotEnteredCorrectly { get; }
        // ------------------------

        public string TarafHesabNotEnteredCorrectly { get; }
        // ------------------------

        public string BankNotEnteredCorrectly { get; }
        // ------------------------

        public string BankOrCardReaderNotExist { get; }
        // ------------------------

        public string BankAccountHasBeenUsedInPaymentReceiptDocuments_DeleteImpossible { get; }
        // ------------------------

        public string BankAccountChequeBook_DeleteImpossible { get; }
        // ------------------------

        public string UnableToDeleteDueToPaymentCheck { get; }
        // ------------------------

        public string IncomeType_CostInRecordingIncome_Cost_Used_DeleteImpossible { get; }
        // ------------------------

        public string ValidityDateNotEnteredCorrectly { get; }
        // ------------------------

        // ---------------------مقادیر تعاریف انبار

        public string WarehouseCodeInvalid { get; }
        // ------------------------

        public string StoreHasNoInventory { get; }
        // ------------------------

        public string OpponentStoreNotBeenSelected { get; }
        // ------------------------

        public string StoreNotSelected { get; }
        // ------------------------

        public string WarehouseNotExist { get; }
        // ------------------------

        public string SelectedStoreCodeInvalid { get; }
        // ------------------------

        public string SystemMustHaveOneStore_DeleteImpossible { get; }
        // ------------------------

        public string ThereIsNoRowToRegister { get; }
        // ------------------------

        public string DocumentTimeNotEnteredCorrectly { get; }
        // ------------------------

        public string SettlementTypeNotSpecified { get; }
        // ------------------------

        public string PeymentTypeCodeInvalid { get; }
        // ------------------------

        // ---------------------خطاهای تسویه بانکی

        public string BankNotSelectedCorrectly { get; }
        // ------------------------

        public string PriceNotEnteredCorrectly { get; }
        // ------------------------

        public string CheckDateNotEnteredCorrectly { get; }
        // ------------------------

        public string CheckNumberNotEnteredCorrectly { get; }
        // ------------------------

        public string IssueDocumentPossibleOnlyForCurrentFiscalYear { get; }
        // ------------------------

        public string RemainingAmountIsMoreThanInvoiceAmountLimit { get; }
        // ------------------------

        // ---------------------خطاهای رابط های خرید فروش

        public string DocumentNumberBuyAndSellWarehouseNotEnteredCorrectly { get; }
        // ------------------------

        public string DocumentBuyAndSellWarehouseNotRegisteredInSystem { get; }
        // ------------------------

        public string DocumentSerialNotEnteredCorrectly { get; }
        // ------------------------

        public string DuplicateFactorNo { get; }
        // ------------------------

        public string DocumentFiscalYearNotEnteredCorrectly { get; }
        // ------------------------

        public string DocumentTypeNotEnteredCorrectly { get; }
        // ------------------------

        public string FactorNotExist { get; }
        // ------------------------

        // pishFactor or DynamicInvoice

        public string IntendedFactorNotExist { get; }
        // ------------------------

        public string CharactersCountEnteredToDescribeInvoiceIsTooMuchOfAllowed { get; }

        // ---------------------متن پیام های آنالیز ایمپورت

        public string ProductGroupNotExist { get; }
        // ------------------------

        public string ProductCodeNotEntered { get; }
        // ------------------------

        public string ProductNotExist { get; }
        // ------------------------

        public string NoProductImported { get; }
        // ------------------------

        public string CashDeskCodeNotEntered { get; }
        // ------------------------

        public string AfterSelectedCashDeskAnotherCashDeskRegistered { get; }
        // ------------------------

        public string SelectedCashDeskCodeInvalidInSystem { get; }
        // ------------------------

        public string ForCurrentUserOpeningCashDeskRegisteredInSystem { get; }
        // ------------------------

        public string OpeningCashDeskDateNotInFiscalYear { get; }
        // ------------------------

        public string CashDeskCodeNotSelectedCorrectly { get; }
        // ------------------------

        public string TreasuryCashDeskNotSelectedCorrectlyForSettlement { get; }
        // ------------------------

        public string CashDeskCodeInvalid { get; }
        // ------------------------

        public string CashDeskAlreadyClosed { get; }
        // ------------------------

        public string UserCashDeskNotHaveAccountSideInUserDefinitionSelectAccountSide { get; }
        // ------------------------

        public string ClosingCashDeskDateNotBeSmallerThanOpeningCashDeskDate { get; }
        // ------------------------


        // ---------------------خطاهای لیست قیمت ها و تخفیف ها

        public string DocumentType_EditImpossible { get; }
        // ------------------------

        public string ReferencePriceListInvalid { get; }
        // ------------------------

        public string DestinationPriceListInvalid { get; }
        // ------------------------

        public string EnterPriceList { get; }
        // ------------------------

        public string CalculationMethodNotEnteredCorrectly { get; }
        // ------------------------

        public string PercentOrRialNotEnteredCorrectly { get; }
        // ------------------------

        // ---------------------EnterValues

        public string EnterTheName { get; }
        // ------------------------

        public string EnterStartDate { get; }
        // ------------------------

        public string EnterEndDate { get; }
        // ------------------------

        public string DiscountListNotEntered { get; }

        public string EnterToDate { get; }
        // ------------------------

        public string EnterFromDate { get; }
        // ------------------------

        // ---------------------خطاهای تایید سند انبار
        public string ThereIsNoValidDocumentToConfirm { get; }
        // ------------------------

        public string ThereIsNoValidDocumentToReturnConfirm { get; }
        // ------------------------

        public string OneOrNumeberOfSelectedDocumentAreInRials { get; }
        // ------------------------

        public string ANumeberOfDocumentsHaveBeenConfirmAfterTheseDocument { get; }
        // ------------------------

        // ---------------------خطاهای مقدار افزوده

        public string EnterTheValue { get; }
        // ------------------------

        public string EnterTheTitle { get; }
        // ------------------------

        public string TitleCodeNotCorrect { get; }
        // ------------------------

        public string DocumentTypeCodeIsDuplicate { get; }
        // ------------------------

        public string ValueAddedCodeNotEnteredCorrectly { get; }
        // ------------------------

        public string EnterMoainCode { get; }
        // ------------------------

        public string DiscountAccountNotSetCorrectlySetupDiscountAccountFromSetting { get; }
        // ------------------------

        public string SetUnspecifiedValueAddedAccountFromAccountSettingsSection { get; }
        // ------------------------

        public string SalesTrendMoainAccountNotSetPleaseCorrectItInSettingsSection { get; }
        // ------------------------

        // ---------------------خطاهای تعریف کالا و خدمات

        public string ProductNameNotEnteredCorrectly { get; }
        // ------------------------

        public string ProductIdNotEntered { get; }
        // ------------------------

        public string NumberOfCharactersEnteredForProductNameIsTooMuch { get; }
        /// <summary>
        /// The too-long messages for product name, ID and summary carry no length. The maximum
        /// itself must be defined where the check is made. If the message is meant to state the
        /// limit, the number has to be part of the text or be added by the caller.
        /// </summary>
        public string NumberOfCharactersEnteredForProductIdIsTooMuch { get; }
        // ------------------------

        public string NumberOfCharactersEnteredForProductSummaryIsTooMuch { get; }
        // ------------------------

        public string InFieldIdCanNotUseDistanceCharacter { get; }
        // ------------------------

        public string InFieldIdCanNotUseDashCharacter { get; }
        // ------------------------

        public string InFieldIdCanNotUseCommaCharacter { get; }
        // ------------------------

        public string SelectMainUnitOfProduct { get; }
        // ------------------------

        public string SelectGroupOfProduct { get; }
        // ------------------------

        public string SelectValueAddedType { get; }
        // ------------------------

        public string ProductIDCodeIsDuplicate { get; }
        // ------------------------

        public string BarcodeIsDuplicate { get; }
        // ------------------------

        public string SubunitIsDuplicate { get; }
        // ------------------------

        public string ProductUnitIsNotValid { get; }
        // ------------------------

        public string ProductsWithSerialTrackingStatusCanNotHaveSubunit { get; }
        // ------------------------

        public string ProductsUnitWithSerialTrackingStatusCanNotHaveDecimalCount { get; }
        // ------------------------

        public string ProductsBarcodeWithSerialTrackingStatusCanNotBeOfWeightType { get; }
        // ------------------------

        public string ProductsSubunitCanNotBeTheSameAsMainUnit { get; }
        // ------------------------

        public string ProductUsedInTheSaleBuyDocument_ChangeTrackingStatusImpossible { get; }
        // ------------------------

        public string ProductUnitUsedInTheSaleBuyDocument_EditOrDeleteImpossible { get; }
        // ------------------------

        public string ProductUsedInDiscountList_EditOrDeleteImpossible { get; }
        // ------------------------

        // ---------------------خطاهای تعریف انبارها

        public string EnterStoreNameCorrectly { get; }
        // ------------------------

        public string StoreNameLengthNotValid { get; }
        // ------------------------

        public string StoreSummaryLengthNotValid { get; }
        // ------------------------

        public string PleaseEnterStoreType { get; }
        // ------------------------

        public string SystemMustHaveOnlyOneStoreWarehouse { get; }
        // ------------------------

        public string ProductNotSelected { get; }
        // ------------------------

        // ---------------------خطاهای واحدهای کالا

        public string UnitNameNotEnteredCorrectly { get; }
        // ------------------------

        public string UnitNameIsDuplicate { get; }
        // ------------------------

        // ---------------------خطاهای گروه کالا و خدمات

        public string ProductGroupNameNotEnteredCorrectly { get; }
        // ------------------------

        public string ProductGroupNameIsDuplicateAlreadyRegisteredInSystem { get; }
        // ------------------------

        public string ProductGroupCodeNotValid { get; }
        // ------------------------

        public string ProductGroupCodeIsDuplicate { get; }
        // ------------------------

        public string ProductGroupHasProduct { get; }
        // ------------------------

        public string ProductGroupHasProduct2 { get; }
        // ------------------------

        public string ProductGroupMoreLevel { get; }
        // ------------------------

        public string ProductGroupNotFound { get; }
        // ------------------------

        public string ProductGroupIdDuplicate { get; }
        // ------------------------

        // ---------------------خطاهای مراکز فروش

        public string ShoppingCenterCodeNotEnteredCorrectly { get; }
        // ------------------------

        // ---------------------تعریف نوع سند

        public string DocumentTypeNameNotEntered { get; }
        // ------------------------

        public string NumberOfLettersEnteredForDocumentTypeNameExceeded { get; }
        // ------------------------

        public string EquivalentDocumentTypeCodeNotSelectedCorrectly { get; }
        // ------------------------

        public string ValueAddedNotEnteredCorrectly { get; }
        // ------------------------

        public string ThereIsNoValidRowToRegister { get; }
        // ------------------------

        public string NoArticleSelected { get; }
        // ------------------------

        public string NumberOfLettersEnteredForDocumentTypeSummeryExceeded { get; }
        // ------------------------

        public string CodeAtfIsDuplicate { get; }
        // ------------------------

        public string ProductUnitNotExist { get; }
        // ------------------------

        public string BarcodeNotValidPlusCharacter { get; }
        // ------------------------

        // ---------------------قالب بارکد

        public string InvalidHeightWidthTemplateBarcode { get; }
        // ------------------------

        public string InvalidPaperWidthTemplateBarcode { get; }
        // ------------------------

        public string InvalidCodeTemplateBarcode { get; }
        // ------------------------

        // ---------------------مهرایرن

        public string PercentAmountNotEntered { get; }
        // ------------------------

        public string DiscountTypeNotEntered { get; }
        // ------------------------

        // ---------------------خطاهای مهرایران

        public string ProductIdInvalid { get; }
        // ------------------------

        public string DiscountTypeInvalid { get; }
        // ------------------------

        public string PercentAmountInvalid { get; }
        // ------------------------

        public string PercentAmountInvalidDecimal { get; }
        // ------------------------
        public string NoOpenPOS { get; }
        // ------------------------



        public string EmptyStoreHandlingName { get; }
        /// <summary>
        /// Each EmptyStoreHandling member names one field, and the contract offers no combined
        /// message. A validator that finds several empty fields either reports them one at a time
        /// or joins several of these texts itself.
        /// </summary>
        public string EmptyStoreHandlingUserCode { get; }
        public string EmptyStoreHandlingStartDate { get; }
        public string EmptyStoreHandlingProductList { get; }
        public string EmptyStoreHandlingCode { get; }
        public string CantDeleteStoreHandling { get; }
        public string ErrorPerformingOperation { get; }
        // messages
        public string ErrorRecordingInformation { get; }

        /// <summary>
        /// ErrorRecordingInformation and ErrorRecordingInformationPleaseTryAgain are separate
        /// texts. Which one a failure shows is the caller's decision, because nothing here links
        /// either text to a kind of failure.
        /// </summary>
        public string ErrorRecordingInformationPleaseTryAgain { get; }


        public string ErrorRecordingUserLoginInfo { get; }
        // ------------------------


        public string Error { get; }
        // ------------------------


        public string ErrorRegisterAutoBackup { get; }
        // ------------------------


        public string ErrorUpdatingSystem { get; }
        // ------------------------


        public string ErrorOperation { get; }
        // ------------------------


        // ---------------------خطاهای مربوط به کاربر

        public string ErrorChangeUserPassword { get; }
        // ------------------------

        public string ErrorInsertBulletin { get; }
        // ------------------------

        public string ErrorUpdatingBulletin { get; }
        // ------------------------

        public string ErrorDeleteBulletin { get; }
        // ------------------------
        // ---------------------خطاهای مربوط به ارز ها

        public string ErrorInsertCurrency { get; }
        // ------------------------

        public string ErrorEditCurrency { get; }
        // ------------------------

        public string ErrorDeleteCurrency { get; }
        // ------------------------

        public string ErrorInsertCurrencyRate { get; }
        // ------------------------

        public string ErrorEditCurrencyRate { get; }
        // ------------------------

        public string ErrorDeleteCurrencyRate { get; }
        // ------------------------
        // ---------------------خطاهای مربوط به مشتریان و تفسیل و گروه افراد

        public string ErrorEditPeopleGroup { get; }
        // ------------------------

        public string ErrorDeletePeopleGroup { get; }
        // ------------------------

        public string ErrorInsertCustomer { get; }
        // ------------------------

        public string ErrorEditCustomer { get; }
        // ------------------------

        public string ErrorInsertTarafHesab { get; }
        // ------------------------

        public string ErrorDeleteTarafHesab { get; }
        // ------------------------

        public string ErrorRegisterOrganizationRole { get; }
        // ------------------------

        public string ErrorDeleteRole { get; }
        // ------------------------

        public string ErrorInsertUser { get; }
        // ------------------------

        public string ErrorEditUser { get; }
        // ------------------------

        public string ErrorDeleteUser { get; }
        // ------------------------

        public string ErrorChangingUserImage { get; }
        // ------------------------

        public string ErrorRegisterUserSignature { get; }
        // ------------------------
        // ---------------------خطاهای مربوط به بنگاه و سال مالی

        public string ErrorInsertBranch { get; }

        /// <summary>
        /// The Error getters here and below match many of the WasSuccessful getters above by action
        /// name. They are text only and raise nothing. A caller reporting a failure must still stop
        /// or undo its own work, because reading one of these has no effect on the operation.
        /// </summary>
        public string ErrorUpdateBranch { get; }

        public string ErrorDeleteBranch { get; }
        public string ErrorSetActiveBranch { get; }
        // ------------------------

        public string ErrorChangingFiscalYear { get; }

        public string ErrorDeleteFiscalYear { get; }

        public string ErrorInsertFiscalYear { get; }

        public string ErrorEditFiscalYear { get; }
        // ------------------------

        public string ErrorUpdateCompanyInfo { get; }
        public string ErrorDeleteRecycleBinDocuments { get; }
        // ------------------------
        // ---------------------خطاهای مربوط در بخش حسابداری / سطوح حسابها و حساب ها و تصاریح حساب و ظابطه های حسابداری و تفصیل ها و شرح آیین نامه های استاندارد

        public string ErrorInsertAccountGroup { get; }
        public string ErrorEditAccountGroup { get; }
        public string ErrorDeleteAccountGroup { get; }

        public string ErrorInsertTotalAccount { get; }
        public string ErrorEditTotalAccount { get; }
        public string ErrorDeleteTotalAccount { get; }

        public string ErrorInsertMoainAccount { get; }
        public string ErrorEditMoainAccount { get; }
        public string ErrorDeleteMoainAccount { get; }


        public string ErrorInsertTafsil { get; }
        public string ErrorEditTafsil { get; }
        public string ErrorDeleteTafsil { get; }


        public string ErrorInsertStandardSummery { get; }
        public string ErrorEditStandardSummery { get; }
        public string ErrorDeleteStandardSummery { get; }
        // ------------------------

        // ---------------------خطاهای مربوط در بخش تسویه بانکی

        public string ErrorInsertBankConflictRelation { get; }

        public string ErrorDeleteBankConflictRelation { get; }

        public string ErrorInserManualBankTurnoverList { get; }

        public string ErrorInsertBankConflict { get; }

        public string ErrorEditBankConflict { get; }

        public string ErrorDeleteBankConflict { get; }
        // ------------------------

        public string ErrorTransferringAccounts { get; }
        // ------------------------
        // ---------------------خطاهای مربوط ثبت - حذف مقادیر یک مقدار نشان دهنده شماره خطا و نطر خطاهست

        public string ErrorTrackingDateNotEntered { get; }

        /// <summary>
        /// ErrorTrackingDateNotEntered through ErrorDebitInvalidDecimalCount each name one input
        /// problem. A caller checking a row against several rules may find more than one problem at
        /// once. That caller decides whether to show the first text or all of them.
        /// </summary>
        public string ErrorTrackingDateInvalid { get; }

        public string ErrorDebitOrCreditNotEntered { get; }

        public string ErrorOnlyDebitOrCreditEntered { get; }

        public string ErrorRemainedNotEntered { get; }

        /// <summary>
        /// The decimal-count messages hold no count. Whether a value has too many decimals depends
        /// on a limit set elsewhere. For example, a limit of 2 rejects 10.125 because it has three
        /// places. These getters only supply the words.
        /// </summary>
        public string ErrorCreditInvalidDecimalCount { get; }

        public string ErrorDebitInvalidDecimalCount { get; }
        // ------------------------

        public string ErrorInsertReferenceDocument { get; }

        public string ErrorDeleteReferenceDocument { get; }

        public string ErrorConfirmReferenceDocument { get; }
        // ------------------------

        public string ErrorSplitDocument { get; }
        // ------------------------

        public string ErrorMergeDocument { get; }
        // ------------------------

        public string ErrorFinilizeDocument { get; }
        // ------------------------

        public string ErrorInsertAccountingDocument { get; }
        // ------------------------

        public string ErrorConvertDocumentToDefinitive { get; }
        // ------------------------

        public string ErrorConvertDocumentToTemporary { get; }
        // ------------------------
        // ---------------------خطاهای خزانه

        public string ErrorDeleteCashDesk { get; }
        // ------------------------

        public string ErrorInsertCashDesk { get; }
        // ------------------------

        public string ErrorEditCashDesk { get; }
        // ------------------------

        public string ErrorDeleteTransferDocument { get; }
        // ------------------------

        public string ErrorDeleteTreasuryDocument { get; }
        // ------------------------

        // ---------------------خزانه - بانک

        public string ErrorInsertBank { get; }

        public string ErrorEditBank { get; }
        // ------------------------

        public string ErrorDeleteBank { get; }
        // ------------------------

        // ---------------------خزانه - تنخواه

        public string ErrorInsertFunder { get; }

        public string ErrorEditFunder { get; }
        // ------------------------

        public string ErrorDeleteFunder { get; }
        // ------------------------

        public string ErrorInsertFunderType { get; }

        public string ErrorEditFunderType { get; }
        // ------------------------

        public string ErrorDeleteFunderType { get; }
        // ------------------------

        public string ErrorChangeFundDocumentState { get; }
        // ------------------------

        public string ErrorInsertFundDocument { get; }

        public string ErrorDeleteFundDocument { get; }


        public string ErrorInsertAccFundDocument { get; }
        // ------------------------

        public string ErrorDeleteAccFundDocument { get; }
        // ------------------------

        // ---------------------خزانه - دفتر چه

        public string ErrorInsertChequeBook { get; }
        // ------------------------

        public string ErrorEditChequeBook { get; }
        // ------------------------

        public string ErrorDeleteChequeBook { get; }
        // ------------------------
        // ---------------------خزانه - چک

        public string ErrorInsertChequeOperation { get; }
        // ------------------------


        public string ErrorInsertCost { get; }

        public string ErrorEditCost { get; }

        public string ErrorInsertIncome { get; }

        public string ErrorEditIncome { get; }

        public string ErrorDeleteIncomeCost { get; }
        // ------------------------

        public string ErrorChangePayReceiveState { get; }
        // ------------------------

        public string ErrorEditTransferCash { get; }
        // ------------------------

        public string ErrorInsertTransferCash { get; }
        // ------------------------

        public string ErrorReturnClosingCashDesk { get; }
        // ------------------------

        public string ErrorClosingStoreCashDesk { get; }
        // ------------------------
        // ---------------------خطاهای مربوط به مبادی - اجناس و خدمات - واحد ها و ...

        public string ErrorInsertStore { get; }

        public string ErrorEditStore { get; }

        public string ErrorDeleteStore { get; }

        public string ErrorNotFoundStore { get; }
        // ------------------------

        public string ErrorInsertProductsValidInStore { get; }

        public string ErrorDeleteProductsValidInStore { get; }
        // ------------------------

        // ---------------------خطاهای مربوط به انبار

        public string ErrorInsertStoreDocument { get; }

        public string ErrorDeleteStoreDocument { get; }

        public string ErrorConfirmStoreDocument { get; }

        public string ErrorReturnConfirmStoreDocument { get; }

        public string ErrorRialWarehouseDocuments { get; }

        public string ErrorDeleteRialWarehouseDocuments { get; }

        public string ErrorInsertValueAdded { get; }

        public string ErrorEditValueAdded { get; }

        public string ErrorDeleteValueAdded { get; }
        // ------------------------

        public string ErrorInsertProductGroup { get; }

        public string ErrorEditProductGroup { get; }

        public string ErrorDeleteProductGroup { get; }
        // ------------------------

        public string ErrorInsertProduct { get; }

        public string ErrorEditProduct { get; }

        public string ErrorDeleteProduct { get; }
        // ------------------------

        public string ErrorInsertUnit { get; }

        public string ErrorEditUnit { get; }

        public string ErrorDeleteUnit { get; }
        public string ErrorNotFoundUnit { get; }
        // ------------------------

        public string ErrorInsertShoppingCenter { get; }

        public string ErrorEditShoppingCenter { get; }

        public string ErrorDeleteShoppingCenter { get; }
        // ------------------------

        public string ErrorChangeDocumentState { get; }
        // ------------------------

        public string ErrorInsertDocumentType { get; }

        public string ErrorEditDocumentType { get; }

        public string ErrorDeleteDocumentType { get; }
        // ------------------------
        public string ErrorDeleteDocumentReceivePayment { get; }

        public string ErrorDeleteAccountingDocument { get; }

        public string ErrorInsertDiscountList { get; }

        public string ErrorDeleteDiscountList { get; }

        public string ErrorInsertPriceList { get; }

        public string ErrorDeletePriceList { get; }

        public string ErrorRenamePriceList { get; }
        // ------------------------
        // ---------------------خطای معرفی حالت ثبت اقلام فاکتور

        public string ErrorInsert { get; }
        /// <summary>
        /// ErrorInsert is a general text next to the more specific ErrorInsertFactor. A caller that
        /// knows which record failed can read the specific one, because the general getter cannot
        /// be told what was being inserted.
        /// </summary>
        public string ErrorInsertFactor { get; }

        public string ErrorDeleteFactor { get; }
        // ------------------------
        // ---------------------خطاهای رابط های دریافت و پرداخت

        public string ErrorDeletingNumberReceipt { get; }

        public string ErrorInsertTreasuryDocument { get; }

        public string ErrorRegisterReceivedCheck { get; }

        public string ErrorRegisterPaymentCheck { get; }

        public string ErrorRegisterSaleSettlement { get; }
        // ------------------------
        // ---------------------خطاهای مربوط در بخش حقوق و دستمزد

        public string ErrorInsertContractType { get; }
        public string ErrorEditContractType { get; }
        public string ErrorDeleteContractType { get; }

        public string ContractTypeCodeNotEnteredCorrectly { get; }
        // ------------------------

        public string ContractTypeNameNotEnteredCorrectly { get; }
        // ------------------------

        public string RevenueCodeNotEnteredCorrectly { get; }
        // ------------------------

        public string RevenueCodeNotEnteredDuplicate { get; }
        // ------------------------

        public string Format_ContractTypeCode_HasInsurRate_DeleteImpossible { get; }
        // ------------------------

        public string ErrorInsertInsurRate { get; }

        public string ErrorEditInsurRate { get; }

        public string ErrorDeleteInsurRate { get; }

        public string InsurRateCodeNotEnteredCorrectly { get; }
        // ------------------------

        public string ErrorInsertTaxRate { get; }
        public string ErrorEditTaxRate { get; }
        public string ErrorDeleteTaxRate { get; }
        public string TaxStartYearNotEnteredCorrectly { get; }

        public string TaxStartMonthNotEnteredCorrectly { get; }
        // ------------------------

        public string TaxEndYearNotEnteredCorrectly { get; }
        // ------------------------

        public string TaxEndMonthNotEnteredCorrectly { get; }
        // ------------------------

        public string TaxCodeNotEnteredCorrectly { get; }
        // ------------------------

        public string InsurRateStartYearNotEnteredCorrectly { get; }
        // ------------------------

        public string InsurRateStartYearMonthNotEnteredCorrectly { get; }
        // ------------------------

        public string InsurRateStartMonthNotEnteredCorrectly { get; }
        // ------------------------

        public string InsurRateEndYearNotEnteredCorrectly { get; }
        // ------------------------

        public string InsurRateEndYearMonthNotEnteredCorrectly { get; }
        // ------------------------

        public string InsurRateEndMonthNotEnteredCorrectly { get; }
        // ------------------------

        public string InsurRateDuplicateYearMonth { get; }
        // ------------------------

        public string ErrorInsertInsuranceJob { get; }

        public string ErrorEditInsuranceJob { get; }
        // ------------------------

        public string ErrorDeleteInsuranceJob { get; }
        // ------------------------

        public string InsuranceJobCodeNotEnteredCorrectly { get; }
        // ------------------------

        public string InsuranceCodeNotEnteredCorrectly { get; }
        // ------------------------


        public string InsuranceJobNameNotEnteredCorrectly { get; }
        // ------------------------

        public string ErrorInsertEducation { get; }
        // ------------------------

        public string ErrorEditEducation { get; }
        // ------------------------

        public string ErrorDeleteEducation { get; }
        // ------------------------

        public string EducationCodeNotEnteredCorrectly { get; }
        // ------------------------

        public string EducationTaxCodeNotEnteredCorrectly { get; }
        // ------------------------

        public string EducationNameNotEnteredCorrectly { get; }
        // ------------------------

        public string ErrorInsertWorkshop { get; }

        public string ErrorEditWorkshop { get; }

        public string ErrorDeleteWorkshop { get; }
        // ------------------------

        public string WorkshopCodeIsDuplicate { get; }
        // ------------------------

        public string WorkshopCodeNotEnteredCorrectly { get; }
        // ------------------------

        public string WorkshopNameNotEnteredCorrectly { get; }
        // ------------------------

        public string WorkshopResponsibleNotEnteredCorrectly { get; }
        // ------------------------

        public string WorkshopAccDlCodeNotEnteredCorrectly { get; }
        // ------------------------

        public string WorkshopCodeMoainNotEnteredCorrectly { get; }
        // ------------------------

        public string WorkshopTafsilCodeNotEnteredCorrectly { get; }
        // ------------------------

        public string ErrorInsertCostCenter { get; }

        public string ErrorEditCostCenter { get; }

        public string ErrorDeleteCostCenter { get; }
        // ------------------------

        public string CostCenterNameNotEnteredCorrectly { get; }
        // ------------------------

        public string CostCenterCodeNotEnteredCorrectly { get; }
        // ------------------------


        public string ErrorIsertPersonnel { get; }

        public string ErrorEditPersonnel { get; }

        public string ErrorDeletePersonnel { get; }
        // ------------------------


        public string CorrespondenceCodeNotEnteredCorrectly { get; }
        // ------------------------

        public string PersonnelNumberIsDuplicate { get; }
        // ------------------------

        public string EquivalentCodeIsDuplicate { get; }
        // ------------------------

        public string InsureNoIsDuplicate { get; }
        // ------------------------

        public string ErrorIsertSalaryFactor { get; }

        public string ErrorEditSalaryFactor { get; }

        public string ErrorDeleteSalaryFactor { get; }
        // ------------------------

        public string ErrorInsertOrganizationPosition { get; }

        public string ErrorEditOrganizationPosition { get; }

        public string ErrorDeleteOrganizationPosition { get; }
        // ------------------------

        public string OrganizationPositionCodeNotEnteredCorrectly { get; }
        // ------------------------

        public string OrganizationPositionNameNotEnteredCorrectly { get; }
        // ------------------------

        public string ErrorInsertRuling { get; }

        public string ErrorEditRuling { get; }

        public string ErrorDeleteRuling { get; }
        // ------------------------

        public string RulingCodeNotEnteredCorrectly { get; }
        // ------------------------

        public string RulingNameNotEnteredCorrectly { get; }
        // ------------------------

        public string CantEditDeleteRuling { get; }


        // ------------------------

        public string Format_UploadSize { get; }
        // ------------------------

        public string Format_MoreThan_PeopleLoggingInPleaseContactAdmin { get; }
        // ------------------------

        public string Format_Row_IdNotEntered { get; }
        // ------------------------

        public string Format_Row_PeopleGroupCodeNotEntered { get; }
        // ------------------------

        public string Format_Row_PeopleGroupCodeIncorrect { get; }
        // ------------------------

        public string Format_Row_PersonNameNotEntered { get; }
        // ------------------------

        public string Format_Row_ProvinceCodeIncorrect { get; }
        // ------------------------

        public string Format_Row_CityCodeIncorrect { get; }
        // ------------------------

        public string Format_Row_TafsilGroupCodeNotEntered { get; }
        // ------------------------

        public string Format_Row_TafsilGroupCodeIncorrect { get; }
        // ------------------------

        public string Format_Row_TafsilCode_Invalid { get; }
        // ------------------------

        public string Format_Row_TafsilIdIncorrect { get; }
        // ------------------------

        public string Format_Row_TafsilNameNotValid { get; }
        // ------------------------

        public string Format_Row_ProductCodeNotEntered { get; }
        // ------------------------

        public string Format_Row_TagIdNotEntered { get; }
        // ------------------------

        public string Format_Row_ProductIdNotEnteredCorrectly { get; }
        // ------------------------

        public string Format_Row_ProductUnitNotEnteredCorrectly { get; }
        // ------------------------

        public string Format_Row_ProductUnitNotValid { get; }
        // ------------------------

        public string Format_Row_UnitNameNotValid { get; }
        // ------------------------

        public string Format_Row_UnitCodeNotEntered { get; }
        // ------------------------

        public string Format_Row_WarehouseCodeInvalid { get; }
        // ------------------------

        public string Format_Row_MoinCode_Invalid { get; }
        // ------------------------

        public string Format_Row_CostCeterCode_Invalid { get; }
        // ------------------------

        public string Format_Row_CostCenterIdIncorrect { get; }
        // ------------------------

        public string Format_Row_ProjectCode_Invalid { get; }
        // ------------------------

        public string Format_Row_ProjectIdIncorrect { get; }
        // ------------------------

        public string Format_Row_TrakingCodeNotEnteredCorrectly { get; }
        // ------------------------

        public string Format_Row_TrackingDateNotEntered { get; }
        // ------------------------

        public string Format_Row_TrakingDateNotEnteredCorrectly { get; }
        // ------------------------

        public string Format_Row_DateInvalid { get; }
        // ------------------------

        public string Format_Row_DescriptionNotEntered { get; }
        // ------------------------

        public string Format_Row_ArtikleSummeryNotEntered { get; }
        // ------------------------

        public string Format_Row_ValueNotEnteredCorrectly { get; }
        // ------------------------

        public string Format_Row_PriceNotEnteredCorrectly { get; }
        // ------------------------

        public string Format_Row_RemainedIncorrect { get; }
        // ------------------------

        public string Format_Row_DiscountIsMoreThenProductPrice { get; }
        // ------------------------

        public string Format_Row_Product_ValueEnteredForSerialProductMustBe1 { get; }
        // ------------------------

        public string Format_Row_Product_RequiredProductSerial_RegisterImpossible { get; }
        // ------------------------

        public string Format_Row_Product_RequiredProductPart_RegisterImpossible { get; }
        // ------------------------

        public string Format_Row_Product_RequiredProductExpireDate_RegisterImpossible { get; }
        // ------------------------

        public string Format_Row_Product_RequiredProductTrackingDate_RegisterImpossible { get; }
        // ------------------------

        public string Format_Row_Product_RequiredProductTrackingCode_RegisterImpossible { get; }
        // ------------------------

        public string Format_Row_ProductIdNotEnteredCorrectlyOrProductDeleteByAnotherUser { get; }
        // ------------------------

        public string Format_Row_ProductCantSale { get; }
        // ------------------------

        public string Format_Row_ProductCantReturn { get; }
        // ------------------------

        public string Format_Row_BaseDocumentDateCouldNotLargerThanDocumentDate { get; }
        // ------------------------

        public string Format_Row_ValueEnteredForTrackingDateNotValid { get; }
        // ------------------------

        public string Format_Row_ValueEnteredForExpireDateNotValid { get; }
        // ------------------------

        public string Format_Row_ForMoin_InsertBlankTafsilNotPossible { get; }
        // ------------------------

        public string Format_Row_ForMoin_InsertTafsil_NotPossible { get; }
        // ------------------------

        public string Format_Row_ForMoin_InsertBlankCostCenterNotPossible { get; }
        // ------------------------

        public string Format_Row_ForMoin_InsertCostCenter_NotPossible { get; }
        // ------------------------

        public string Format_Row_ForMoin_InsertBlankProjectNotPossible { get; }
        // ------------------------

        public string Format_Row_ForMoin_InsertProject_NotPossible { get; }
        // ------------------------

        public string Format_Row_AmountOfBothDebtorAndCreditorCannotBeZero { get; }
        // ------------------------

        public string Format_Row_DebtorCreditorAmountNotEnteredCorrectly { get; }
        // ------------------------

        public string Format_Row_MoinAccount_DebtorDuringPeriod_InsertImpossible { get; }
        // ------------------------

        public string Format_Row_MoinAccount_CreditorDuringPeriod_InsertImpossible { get; }
        // ------------------------

        public string Format_Id_HasAccoutingTurnover_EditCurrencyImpossible { get; }
        // ------------------------

        public string Format_Id_HasAccoutingTurnover_EditNameImpossible { get; }
        // ------------------------

        public string Format_Name_HasAccoutingTurnover_EditNameImpossible { get; }
        // ------------------------

        public string Format_Id_HasAccoutingTurnover_EditIdImpossible { get; }
        // ------------------------

        public string Format_CustomerCode_AlreadyRegisteredToCustomerList { get; }
        // ------------------------

        public string Format_FieldValue_NotEntered { get; }
        // ------------------------

        public string Format_FieldValue_MustBeNumber { get; }
        // ------------------------

        public string Format_FieldValue_NotEnteredCorrectly { get; }
        // ------------------------

        public string SummeryMaxLength { get; }
        // ------------------------

        public string Format_Barcode_IsDuplicate { get; }
        // ------------------------

        public string Format_ProductGroupCode_HasProduct_DeleteImpossible { get; }
        // ------------------------

        public string Format_ProductGroupCode_HasSubGroup_DeleteImpossible { get; }
        // ------------------------

        public string Format_ProductId_HasDocument_DeleteImpossible { get; }
        // ------------------------

        public string Format_Product_UsedInTheSaleBuyDocument_DeleteImpossible { get; }
        // ------------------------

        public string Format_TaxInRowOfProduct_Incorrect { get; }
        // ------------------------

        public string Format_TollInRowOfProduct_Incorrect { get; }
        // ------------------------

        public string Format_DiscountIRowOfProduct_Incorrect { get; }
        // ------------------------

        public string Format_SumPriceInRowOfProduct_Incorrect { get; }
        // ------------------------

        public string CantDeleteProductInTag { get; }
        // ------------------------

        public string Format_Unit_UsedAsProductUnit_DeleteImpossible { get; }
        // ------------------------

        public string Format_Unit_UsedAsProductSubUnit_DeleteImpossible { get; }
        // ------------------------

        public string Format_Subunit_UsedInTheSaleBuyDocument_DeleteImpossible { get; }
        // ------------------------

        public string Format_ShoppingCenterCode_HasDocument_DeleteImpossible { get; }
        // ------------------------

        public string Format_Id_AlreadyRegistered { get; }
        // ------------------------

        public string Format_TafsilGroup_HasLinkWithMoin { get; }
        // ------------------------

        public string Format_TafsilGroup_HasTafsilLevel_DeleteImpossible { get; }
        // ------------------------

        public string Format_TafsilWithlI_Name_AlreadyCreatedInSystem { get; }

        /// <summary>
        /// The Format_Tafsil_Has…_DeleteImpossible members each name one kind of linked record. A
        /// delete check that finds several links can report the first one found or all of them; the
        /// contract leaves that to the caller. None of these getters blocks a delete; the check
        /// that stops it lives in calling code.
        /// </summary>
        public string Format_Tafsil_HasStore_DeleteImpossible { get; }
        // ------------------------

        public string Format_Tafsil_HasCustomer_DeleteImpossible { get; }
        // ------------------------

        public string Format_Tafsil_HasBank_DeleteImpossible { get; }
        // ------------------------

        public string Format_Tafsil_HasShoppingCenter_DeleteImpossible { get; }
        // ------------------------

        public string Format_Tafsil_HasAssets_DeleteImpossible { get; }
        // ------------------------

        public string Format_Tafsil_HasAccountDocument_DeleteImpossible { get; }
        // ------------------------

        public string Format_MoainCode_AlreadyRegistered { get; }
        // ------------------------

        public string Format_Moin_HasTurnoverInTreasuryDocuments_DeleteImpossible { get; }
        // ------------------------

        public string Format_Moin_HasTurnoverInAccountDocuments_DeleteImpossible { get; }
        // ------------------------

        public string Format_Moin_HasAccountInAllkindsOfCostOrIncome_DeleteImpossible { get; }
        // ------------------------

        public string Format_Moain_UsedInDefinitionOfTreasuryCashDesk_DeleteImpossible { get; }
        // ------------------------

        public string Format_ForTafsil_TreasuryCashDeskDefined_DeleteImpossible { get; }
        // ------------------------

        public string Format_AccountNumber_AlreadyRegistered { get; }
        // ------------------------

        public string Format_TotalCode_AlreadyRegistered { get; }
        // ------------------------

        public string Format_TotalAccount_HasMoainAccount_DeleteImpossible { get; }
        // ------------------------

        public string Format_Group_HasTotalAccount_DeleteImpossible { get; }
        // ------------------------

        public string Format_Group_ForMoin_HasAccountDocument_DeleteLinkImpossible { get; }
        // ------------------------

        public string Format_InsertGroup_NotPossibleForMoin_CauseHasAccountDocument { get; }
        // ------------------------

        public string Format_RowDate_CannotBeSmallerThanPreviousRowOrStartOfConflict { get; }
        // ------------------------

        public string Format_NumberOf_SelectedRecordParticipatedInConflict_EditImpossible { get; }
        // ------------------------
        public string Format_Store_HasDocument_DeleteImpossible { get; }
        // ------------------------

        public string Format_Store_HasProduct_DeleteImpossible { get; }
        // ------------------------

        public string Format_StoreDocumentsWereSuccessfullyRialededBeforeInvoiceSerial_AnErrorOccurred { get; }
        // ------------------------

        public string Format_StoreDocumentsWereSuccessfullyRialededBeforeInvoiceSerialTolid_AnErrorOccurred { get; }
        // ------------------------

        public string Format_StoreDocumentsWereSuccessfullyApprovedBeforeInvoiceSerial_AnErrorOccurred { get; }
        // ------------------------
        public string Format_InSelectedRangeForSerialDocumentsOfStorOrSale_EntryAmountNotEntered_RialsImpossible { get; }
        // ------------------------

        public string Format_FundCode_HasDocument_DeleteImpossible { get; }
        // ------------------------

        public string Format_FundTypeCode_HasFunder_DeleteImpossible { get; }
        // ------------------------

        public string Format_FundDocumentNumber_HaseAccountDocument { get; }
        // ------------------------

        public string Format_FundDocumentNumber_Confirmed_DeleteImpossible { get; }
        // ------------------------

        public string Format_FundDocumentNumber_HaseAccountDocument_DeleteImpossible { get; }
        // ------------------------

        public string Format_FundDocumentNumber_NotConfirm_InsertAccDocumentImpossible { get; }
        // ------------------------

        public string Format_NumberOf_FundDocumentsHaveAccountDocument_ReturnConfirmImpossible { get; }
        // ------------------------

        public string Format_TreasuryDocumentNumber_Verified_EditImpossible { get; }
        // ------------------------

        public string Format_TreasuryDocumentNumber_Verified_DeleteImpossible { get; }
        // ------------------------

        public string Format_TreasuryDocumentNumber_IsBasisOfAnotherDocument_DeleteImpossible { get; }
        // ------------------------

        public string Format_TreasuryDocumentNumber_IssuedFromSaleBuySystem_DeleteImpossible { get; }
        // ------------------------

        public string Format_ForAccountDefineCardReader_DeleteImpossible { get; }
        // ------------------------

        public string Format_TrsDocumentUsedInSettlement { get; }
        // ------------------------

        public string Format_DocumentTypeCode_HasDocument_DeleteImpossible { get; }
        // ------------------------

        public string Format_DocumentTypeCode_UsedInAddedValueDefinition_DeleteImpossible { get; }
        // ------------------------

        public string Format_DocumentType_HasDocument_ChangeEquivalentCodeImpossible { get; }
        // ------------------------

        public string Format_DocumentType_NotEfficientInStockPleaseCorrectItInSettings { get; }
        // ------------------------

        public string Format_DocumentType_HasDocument_ChangeInventoryEffectiveStateImpossible { get; }
        // ------------------------
        public string Format_DocumentType_HasDocument_ChangeSubmitDocumentStatusImpossible { get; }
        // ------------------------

        public string Format_DocumentType_HasDocument_ChangeEntryAndExitTypeStatusImpossible { get; }
        // ------------------------

        public string Format_ForDocumentType_CustomerMoainCodeNotEntered_PleaseEnterCustomerMoainInSetting { get; }
        // ------------------------

        public string Format_CustomerMoainForDocumentType_NotDefinedDefineItInSetting { get; }
        // ------------------------

        public string Format_MoainInventoryForDocumentType_NotDefinedDefineItInSetting { get; }
        // ------------------------

        public string Format_DocumentsNumber_NotFinalized { get; }
        // ------------------------

        public string Format_ErrorInFetchingDocument_FromDatabase { get; }
        // ------------------------

        public string CantDeleteEndDocument { get; }
        // ------------------------

        public string CantDeleteLinkedDocument { get; }
        // ------------------------

        public string Format_DocumentNumber_IsDefinitive_EditImpossible { get; }
        // ------------------------

        public string Format_FactorSerial_IsDefinitive_EditImpossible { get; }
        // ------------------------

        public string Format_DocumentNumber_UsedInReferenceDocuments_EditOrDeleteImpossible { get; }
        // ------------------------

        public string Format_DocumentNumber_BelongsToAnotherSystem_DeleteOrEditImpossibleFromThisSection { get; }
        // ------------------------

        public string Format_AccountingDocumentNumber_IsDefinitive_DeleteOrEditImpossible { get; }
        // ------------------------

        public string Format_AccountingDocumentNumber_BelongsToAnotherSystem_DeleteOrEditImpossibleFromThisSection { get; }
        // ------------------------

        public string Format_For_OfSelectedDocumentAccountingDocumentIssued { get; }
        // ------------------------

        public string Format_MoreThanOneFactor_EditImpossible { get; }
        // ------------------------

        public string Format_ThisDocumentByUser_IsBeingEdited { get; }
        // ------------------------

        public string Format_User_HasOpenCashRegister_CloseCashRegisterImpossible { get; }
        // ------------------------

        public string Format_NumberOf_DocumentsInSelectedRangeNotFinalized { get; }
        // ------------------------

        public string Format_NumberOf_DocumentsHaveNotBeenConfirmedBeforTheseDocument { get; }
        // ------------------------

        public string Format_NumberOf_DocumentFinalizedAfterDate_EditImpossible { get; }
        // ------------------------

        public string Format_NumberOf_DocumentFinalizedAfterDate_InsertImpossible { get; }
        // ------------------------

        public string Format_NumberOf_DocumentsFinalized_ReturnOfDefinitiveImpossible { get; }
        // ------------------------

        public string Format_NumberOf_ReferenceDocumentsConfirm_DeleteImpossible { get; }
        // ------------------------

        public string Format_NumberOf_DocumentsUsedInReferenceDocuments_ReturnOfDefinitiveImpossible { get; }
        // ------------------------

        public string Format_NumberOf_DocumentAfterDate_RegisteredNumericalControl_InsertImpossible { get; }
        // ------------------------

        public string Format_NumberOf_DocumentIsRialControle_ReturnOperationImpossible { get; }
        // ------------------------

        public string Format_NumberOf_SelectedDocumentsNotInTemporaryStatus_DeleteImpossible { get; }
        // ------------------------

        public string Format_InRangeOf_To_FiscalYearAlreadyDefined { get; }
        // ------------------------

        public string Format_InFiscalYear_ClosingDocumentNotRegidterPleaseRegisterClosingDocument { get; }
        // ------------------------

        public string Format_Year_UnregisteredClosingDocument_CouldManuallyRegisterOpeningDocument { get; }
        // ------------------------

        public string Format_Inventory_Stock_NotEnoughPos { get; }
        // ------------------------

        public string Format_Inventory_Stock_Date_NotEnoughIfYouWantNegativeInventoryActivateNegativeInventoryOption { get; }
        // ------------------------

        public string Format_SerialNumber_IsDefinitive_EditDeleteImpossible { get; }
        // ------------------------

        public string Format_SerialNumber_IssuedFromStoreSystem_DeleteImpossible { get; }
        // ------------------------

        public string Format_SerialFactore_BaseOfSerialFactore_EditDeleteImpossible { get; }
        // ------------------------

        public string Format_InSelectedRangeNumberOf_DocumentArtikleNotControlled_MakeRialImpossible { get; }
        // ------------------------

        public string Format_InSelectedRangeNumberOf_DocumentHasAccStoreDocument_DeleteRialImpossible { get; }
        // ------------------------

        public string Format_InSelectedRangeNumberOf_DocumentHasAccDocument_DeleteRialImpossible { get; }
        // ------------------------

        public string Format_ForProduct_ProductServiceMoianAccountNotSetCorrectly_FromServicesSectionSetRelevantAccount { get; }
        // ------------------------

        public string Format_CantConfirmDocNegativeBalance { get; }
        // ------------------------

        public string Format_SaleProductHeadingOfDocumentType_NotIntroducedCorrectly_ToRegisterDocumentIntroduceItFromRemittancesSection { get; }
        // ------------------------

        public string Format_TafsilNumber_WithName_ByRegisteringDocumentBalanceCalculatedMoreThanCreditLimit_BalanceOfDocument { get; }
        // ------------------------

        //---------

        
        public string Format_Row_BaseDocumentExists { get; }
        // ------------------------


        //         'ارتباط تغییر مقداری از فارمولهای بین حواله ها که از یک لیست تولید می شود
        // ' شروع شد
        //---------

        public string TrsArticleLink_Change_Summery { get; }
        // ------------------------

        public string TrsArticleLink_Change_CashDesk { get; }
        // ------------------------

        public string TrsArticleLink_Change_Bank { get; }
        // ------------------------

        public string TrsArticleLink_Change_Customer { get; }
        // ------------------------

        public string TrsArticleLink_Change_Price { get; }
        // ------------------------

        public string TrsArticleLink_Change_ChequeBook { get; }
        // ------------------------

        public string TrsArticleLink_Change_Currency { get; }
        // ------------------------

        public string TrsArticleLink_Change_ChequeNo { get; }
        // ------------------------

        public string TrsArticleLink_Change_ChequeDate { get; }
        // ------------------------

        public string TrsArticleLink_Change_FromMoain { get; }
        // ------------------------

        public string TrsArticleLink_Change_FromCostCenter { get; }
        // ------------------------

        public string TrsArticleLink_Change_FromProject { get; }
        // ------------------------

        public string TrsArticleLink_Change_BankName { get; }
        // ------------------------

        public string TrsArticleLink_Change_CurrencyRate { get; }

        //ارتباط تغییر مقداری از فارمولهای بین حواله ها که از یک لیست تولید می شود
        // پایان داشت

        public string Format_ProductSubUitWithCode_NotExist { get; }

        /// <summary>
        /// NoOpeningTafsilAccount and MoreThanOneOpeningDocument relate to different counts. Code
        /// that counts opening records chooses between them, so a count of zero and a count of two
        /// would lead it to read different members.
        /// </summary>
        public string NoOpeningTafsilAccount { get; }
        public string MoreThanOneOpeningDocument { get; }
        public string NoOpeningCustomerAccount { get; }
        public string StoreNotEnteredRow { get; }
        public string StoreNotValidRow { get; }
        public string UnitNotEnteredRow { get; }
        public string QtyNotEnteredRow { get; }
        public string ErrorProductFirstInventory { get; }
        public string NoRecordForReducedStoreDocument { get; }
        public string NoRecordForAddedStoreDocument { get; }
        public string NoStoreReducedParentCode { get; }
        public string NoStoreAddedParentCode { get; }
        public string ConflictStoreDocumentExists { get; }
        public string IncorrectTime { get; }
        public string SummaryListCodeNotEntered { get; }
        public string SummaryListHasAccDocument { get; }
        public string SummaryListNameNotEntered { get; }
        public string SummaryListReceiptNotEntered { get; }
        public string NoMoainCodeForWageSalary { get; }
        public string SummaryListMonthNotEntered { get; }
        public string SummaryListYearNotEntered { get; }
        public string SummaryListHasAlreadyAccDoc { get; }
        public string SummaryListHasNotAccDoc { get; }
        public string BankDisketNotPersonnelAccount { get; }
        public string PosSystemClosedCantEdit { get; }
        public string FactorExportedFromStoreHandlingCantEdit { get; }
        public string EnterCurrencyCode { get; }
        public string NotValidContract { get; }
        public string NextMonthWage { get; }
        public string UserTokenNotEnter { get; }
        public string LockSerialNotEnter { get; }
        public string UserTokenNotValid { get; }
        public string CustomerMoreThanOne { get; }
        public string InvalidTracking { get; }
        public string ExpireDateTrackingHasNoSerial { get; }
        public string SerialTrackingHasOneAmount { get; }
        public string TrackingHasNoExpireDate { get; }
        public string EnterSerialOrPart { get; }

        /// <summary>
        /// The three Sms template texts close the contract. Any getter added after them without a
        /// body becomes one more member that every implementer, test doubles included, must supply
        /// before the solution compiles. A member declared with a default body, allowed from C# 8,
        /// would leave existing implementers unchanged.
        /// </summary>
        public string SmsTemplateCreatedSuccessfully { get; }
        public string SmsTemplateUpdatedSuccessfully { get; }
        public string SmsTemplateDeletedSuccessfully { get; }

    }
}
