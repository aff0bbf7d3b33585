/*
 * Gathers the application's repositories behind one disposable interface so that services depend
 * on a single object instead of dozens of separate ones. The repositories cover accounting,
 * translation, sales, warehouse, treasury, salary, restaurant, production, customer club,
 * notification and server administration. Each repository is reached through a get-only property,
 * so a consumer can read a repository but cannot replace it through this interface. Only
 * SaveChanges, Dispose() and Dispose(bool) act on the unit itself rather than returning a
 * repository. How instances are created, and whether they are reused, is left to the implementing
 * class.
 */
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Accounting;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Base;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Common;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Common.MainMenu;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.CustomerClub;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.CustomerClub.Group;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.CustomerClub.Survey;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Extended;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.General;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Notify;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Production;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Restaurant;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Sale;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Salary;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.SmsCenter;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Translation;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Treasury;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.WareHouse;

namespace RENNOTIA.Valtelix.Application.Contracts.IRepositories;
/// <summary>
/// One unit of work exposes every repository, so they all share the same lifetime and one
/// SaveChanges call.
/// </summary>
public interface IUnitOfWork : IDisposable
{
    #region Accounting
    /// <summary>
    /// The Accounting region ends with AccountingDocumentItemRepository, which finds the detail,
    /// cost-center and project groups that apply to a subsidiary account. DetailAccountRepository
    /// and DetailAccountGroupRepository sit outside this region further down, so check those too
    /// when changing account-related code.
    /// </summary>
    IGroupAccountRepository GroupAccountRepository { get; }
    ILedgerAccountRepository LedgerAccountRepository { get; }
    ISubsidiaryAccountRepository SubsidiaryAccountRepository { get; }
    ISubsidiaryFloatingRepository SubsidiaryFloatingRepository { get; }
    IAccountingDocumentItemRepository AccountingDocumentItemRepository { get; }
    #endregion Accounting

    #region Translation
    /// <summary>
    /// Region blocks only control folding in the editor. Moving a property into or out of a region
    /// changes nothing for implementers or callers.
    /// </summary>
    ILanguageRepository LanguageRepository { get; }
    IDictionaryRepository DictionaryRepository { get; }
    #endregion Translation

    /// <summary>
    /// These properties sit between regions with no grouping. Member order in an interface has no
    /// effect on the compiled contract, so new members can be placed wherever they read best.
    /// </summary>
    IDetailAccountRepository DetailAccountRepository { get; }
    IBarcodeRepository BarcodeRepository { get; }
    IKeyValueRepository KeyValueRepository { get; }
    /// <summary>
    /// The property name leaves the A out of the interface name, so search for both spellings when
    /// renaming.
    /// </summary>
    IWebASessionRepository WebSessionRepository { get; }
    IValueAddedTaxRepository ValueAddedTaxRepository { get; }
    IPosRepository PosRepository { get; }

    #region General
    /// <summary>
    /// The name General is used for two regions. This one holds only UserTaskRepository, and the
    /// larger General block comes later, so search for both when looking for general-purpose
    /// repositories.
    /// </summary>
    IUserTaskRepository UserTaskRepository { get; }
    #endregion General

    #region Sms Center
    ISmsTemplateRepository SmsTemplateRepository { get; }
    #endregion Sms Center

    /// <summary>
    /// Adding a property here forces every implementing class to add it as well, or that class no
    /// longer compiles.
    /// </summary>
    IAlarmRepository AlarmRepository { get; }
    IAutoPrintRepository AutoPrintRepository { get; }
    IDetailAccountGroupRepository DetailAccountGroupRepository { get; }

    #region Customer Club & Group
    IClubGroupSettingRepository ClubGroupSettingRepository { get; }
    IClubGroupRepository ClubGroupRepository { get; }
    IClubGroupQueryRepository ClubGroupQueryRepository { get; }
    #endregion Customer Club & Group

    #region Campaign
    /// <summary>
    /// The Campaign region encloses the Survey region, so the five survey repositories below fold
    /// together with CampaignRepository.
    /// </summary>
    ICampaignRepository CampaignRepository { get; }

    #region Survey
    IQuestionRepository QuestionRepository { get; }
    ISurveyInfoRepository SurveyInfoRepository { get; }
    ISurveyResponseRepository SurveyResponseRepository { get; }
    ISurveyLinkRepository SurveyLinkRepository { get; }
    ISurveyResponseDetailRepository SurveyResponseDetailRepository { get; }
    #endregion Survey
    #endregion Campaign

    IBaseFactorRepository BaseFactorRepository { get; }

    #region Docoments
    /// <summary>
    /// Through this property callers get CommercialBookRepository, whose GetAllAsync returns a
    /// ResultSet and defaults pageNo to -1. Code that pages commercial books through the unit
    /// follows those defaults unless it passes its own values.
    /// </summary>
    ICommercialBookRepository CommercialBookRepository { get; }
    IDocumentRepository DocumentRepository { get; }
    INoteDocumentRepository NoteDocumentRepository { get; }
    IBankStatementRepository BankStatementRepository { get; }

    /// <summary>
    /// StandardDescription, ReferenceDocument and CodeingSetting repositories are grouped with the
    /// documents. The CodeingSetting spelling must match the interface name exactly wherever it is
    /// referenced.
    /// </summary>
    IStandardDescriptionRepository StandardDescriptionRepository { get; }
    IReferenceDocumentRepository ReferenceDocumentRepository { get; }
    ICodeingSettingRepository CodeingSettingRepository { get; }
    #endregion Docoments

    #region Sale
    #region PriceList
    /// <summary>
    /// PriceList is a region nested inside Sale. The two price-list repositories are separate
    /// properties, so a caller that needs both types and lists reads two members.
    /// </summary>
    IPriceListTypeRepository PriceListTypeRepository { get; }
    IPriceListRepository PriceListRepository { get; }
    #endregion PriceList
    IDiscountRepository DiscountRepository { get; }
    IInvoiceRepository InvoiceRepository { get; }
    IShoppingCenterRepository ShoppingCenterRepository { get; }
    ISettlementTypeRepository SettlementTypeRepository { get; }
    IScaleRepository ScaleRepository { get; }
    IDocumentTypeRepository DocumentTypeRepository { get; }
    IPosCashDeskRepository PosCashDeskRepository { get; }
    IWaitingListRepository WaitingListRepository { get; }
    IShopSettlementRepository ShopSettlementRepository { get; }
    ISaleModelRepository SaleModelRepository { get; }
    IZoneRepository ZoneRepository { get; }
    #endregion Sale

    #region WareHouse
    /// <summary>
    /// The WareHouse region also holds the phone book, dashboard and finance department group
    /// repositories. Grouping here only reflects where the members were placed in the file, not
    /// their namespace, so check the usings above for where each type actually lives.
    /// </summary>
    IWareHouseDocumentRepository WareHouseDocumentRepository { get; }
    IProductRepository ProductRepository { get; }
    IModifierRepository ModifierRepository { get; }
    IDefaultSummaryRepository DefaultSummaryRepository { get; }
    IStoreRepository StoreRepository { get; }
    IUnitRepository UnitRepository { get; }
    IPhoneBookRepository PhoneBookRepository { get; }
    IDashboardRepository DashboardRepository { get; }
    IProductGroupRepository ProductGroupRepository { get; }
    IWareHouseHandlingRepository WareHouseHandlingRepository { get; }
    IFinanceDepartmentGroupRepository FinanceDepartmentGroupRepository { get; }
    IProductLabelPrintTemplateRepository ProductLabelPrintTemplateRepository { get; }
    #endregion WareHouse

    #region General
    /// <summary>
    /// This is the second General region. Currency type and currency rate are separate
    /// repositories, so code that needs a currency together with its rates goes through both
    /// properties.
    /// </summary>
    IBulletinRepository BulletinRepository { get; }
    IFiscalYearRepository FiscalYearRepository { get; }
    ICurrencyTypeRepository CurrencyTypeRepository { get; }
    ICurrencyRateRepository CurrencyRateRepository { get; }
    ICorrespondentGroupRepository CorrespondentGroupRepository { get; }
    ICorrespondentRepository CorrespondentRepository { get; }
    IAutoPrintReportsRepository AutoPrintReportsRepository { get; }
    IUserRepository UserRepository { get; }
    ISmsRepository SmsRepository { get; }
    #endregion General

    IAttachmentRepository AttachmentRepository { get; }
    IRecycleRepository RecycleRepository { get; }
    IReportRepository ReportRepository { get; }
    IEmailCenterRepository EmailCenterRepository { get; }
    ICompanyInfoRepository CompanyInfoRepository { get; }
    IBranchRepository BranchRepository { get; }

    #region Treasury
    /// <summary>
    /// RoleRepository opens the Treasury region, although role handling is not a treasury concern
    /// by name. Its region has no effect on behaviour.
    /// </summary>
    IRoleRepository RoleRepository { get; }
    ICapitalistRepository CapitalistRepository { get; }
    ICapitalistTypeRepository CapitalistTypeRepository { get; }
    ICapitalDocumentRepository CapitalDocumentRepository { get; }
    IChequeBookRepository ChequeBookRepository { get; }
    ICostIncomeTypeRepository CostIncomeTypeRepository { get; }
    IBankAccountRepository BankAccountRepository { get; }
    IWalletRepository WalletRepository { get; }
    ICashDeskRepository CashDeskRepository { get; }
    ITreasuryDocumentRepository TreasuryDocumentRepository { get; }
    IFundTransferRequestRepository FundTransferRequestRepository { get; }
    ICashFlowRepository CashFlowRepository { get; }
    #endregion Treasury

    #region Salary
    /// <summary>
    /// The Salary region is the largest group here. Contract types and their details, and loans and
    /// loan types, are each split into two repositories, so each pair is read and changed through
    /// two separate properties.
    /// </summary>
    IContractTypeRepository ContractTypeRepository { get; }
    IContractTypeDetailRepository ContractTypeDetailRepository { get; }
    ILoanRepository LoanRepository { get; }
    ILoanTypeRepository LoanTypeRepository { get; }
    IServiceLocationRepository ServiceLocationRepository { get; }
    IWorkshopRepository WorkshopRepository { get; }
    IWageRulingRepository WageRulingRepository { get; }
    IInsuranceJobRepository InsuranceJobRepository { get; }
    IEducationTypeRepository EducationTypeRepository { get; }
    IPersonnelRepository PersonnelRepository { get; }
    IPersonnelPerformanceRepository PersonnelPerformanceRepository { get; }
    IOrganizationalPositionRepository OrganizationalPositionRepository { get; }
    IWageReceiptRepository WageReceiptRepository { get; }
    ISummaryFormRepository SummaryFormRepository { get; }
    IWageFactorRepository WageFactorRepository { get; }
    ITaxRateRepository TaxRateRepository { get; }
    ITreatyRowRepository TreatyRowRepository { get; }
    #endregion Salary

    ILockRepository LockRepository { get; }
    IExtendedRepository ExtendedRepository { get; }
    /// <summary>
    /// This property's name does not match its IPollAnswerRepository type; go by the type.
    /// </summary>
    IPollAnswerRepository UserPollRepository { get; }
    /// <summary>
    /// MainMenuRepository comes from the Common.MainMenu namespace imported above, while
    /// LockRepository and ExtendedRepository sit beside it without a region.
    /// </summary>
    IMainMenuRepository MainMenuRepository { get; }

    #region Restaurant
    /// <summary>
    /// The Restaurant repositories cover points of sale, menus and categories, halls, ordering,
    /// couriers and digital menu links. Each is independent of the Sale region's point-of-sale and
    /// cash-desk members.
    /// </summary>
    IPointOfSaleRepository PointOfSaleRepository { get; }
    IMenuRepository MenuRepository { get; }
    IMenuCategoryRepository MenuCategoryRepository { get; }
    IHallRepository HallRepository { get; }
    IOrderingRepository OrderingRepository { get; }
    ICourierRepository CourierRepository { get; }
    IDigitalMenuLinkRepository DigitalMenuLinkRepository { get; }
    #endregion Restaurant

    #region Production
    /// <summary>
    /// OrderRepository here belongs to Production. It is a different member from OrderingRepository
    /// in the Restaurant region, so take care to pick the right one when wiring calls.
    /// </summary>
    IFormulaRepository FormulaRepository { get; }
    IRequestRepository RequestRepository { get; }
    IForecastRepository ForecastRepository { get; }
    IOrderRepository OrderRepository { get; }
    ICostTypeRepository CostTypeRepository { get; }
    #endregion Production

    /// <summary>
    /// NotifyCenterRepository and MasterRepository close the list of repositories. After them come
    /// only the members that manage the unit itself.
    /// </summary>
    INotifyCenterRepository NotifyCenterRepository { get; }
    /// <summary>
    /// Server-level backup, restore and disk work is reached through this same unit of work.
    /// </summary>
    IMasterRepository MasterRepository { get; }

    /// <summary>
    /// SaveChanges is synchronous even though every repository method returns a Task.
    /// </summary>
    void SaveChanges();
    /// <summary>
    /// Overload for the standard dispose pattern; true means the call came from Dispose rather than
    /// a finalizer.
    /// </summary>
    void Dispose(bool disposing);
}
