/*
 * Opens one database connection per unit of work and, on request, begins a single transaction on
 * it; both stay open until Dispose. Repository properties create their repository on first read
 * and cache it in a nullable field, so each repository is built at most once per unit. Every
 * repository receives the shared IConnectionContext, not the connection or transaction held here;
 * those reach callers only through GetConnection and GetTransaction. The expected order is:
 * construct (connection opened, transaction maybe begun), use repositories, call SaveChanges to
 * commit, then Dispose to release the transaction and connection.
 */
using AutoMapper;
using MediatR;
using Microsoft.FeatureManagement;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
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
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Salary;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Sale;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.SmsCenter;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Translation;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Treasury;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.WareHouse;
using System.Data;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence;

/// <summary>
/// Internal, so code outside this assembly reaches it only through IUnitOfWork. Each instance holds
/// a live connection from construction until Dispose, so whoever creates it must dispose it.
/// </summary>
internal class UnitOfWork : IUnitOfWork
{

    /// <summary>
    /// Owned by this unit: opened in the constructor and disposed in Dispose(true). GetConnection
    /// hands out this same object, so a caller using it shares its open state and any transaction
    /// begun on it.
    /// </summary>
    private readonly IDbConnection _sqlConnection;
    /// <summary>
    /// Set at most once, in the constructor, and only when isTransaction is true; otherwise it
    /// stays null, which makes SaveChanges return at once and sends Dispose down its
    /// connection-only branch. It is never reassigned, so after SaveChanges it still refers to the
    /// committed and disposed transaction.
    /// </summary>
    private IDbTransaction? _transaction;

    /// <summary>
    /// Backing caches for the repository properties below. Each stays null until its property is
    /// first read, then holds that one instance for the rest of this unit's life. Several field
    /// names differ from the property they back, so search by the property when changing one.
    /// </summary>
    private IClubGroupSettingRepository? _clubGroupSettingRepository;
    private IClubGroupRepository? _clubGroupRepository;
    private IClubGroupQueryRepository? _clubGroupQueryRepository;
    private ICampaignRepository? _campaignRepository;

    private IQuestionRepository? _questionRepository;
    private ISurveyInfoRepository? _surveyInfoRepository;
    private ISurveyResponseRepository? _surveyResponseRepository; 
    private ISurveyLinkRepository? _surveyLinkRepository; 
    private ISurveyResponseDetailRepository? _surveyResponseDetailRepository;

    /// <summary>
    /// _accountGroupRepository backs GroupAccountRepository and _generalLedgerRepository backs
    /// LedgerAccountRepository; the field names do not match the properties.
    /// </summary>
    private IGroupAccountRepository? _accountGroupRepository;
    private ILedgerAccountRepository? _generalLedgerRepository;
    private ISubsidiaryAccountRepository? _subsidiaryAccountRepository;
    private ISubsidiaryFloatingRepository? _subsidiaryFloatingRepository;
    private IAccountingDocumentItemRepository? _accountingDocumentItemRepository;
    private IDictionaryRepository? _dictionaryRepository;
    private ILanguageRepository? _languageRepository;
    private IDetailAccountRepository? _detailAccountRepository;
    private IBarcodeRepository? _barcodeRepository;
    /// <summary>
    /// Typed as IWebASessionRepository but exposed through the WebSessionRepository property, whose
    /// repository is the only one given _webSessionWriteContext.
    /// </summary>
    private IWebASessionRepository? _webSessionRepository;
    private IKeyValueRepository? _keyValueRepository;
    private IValueAddedTaxRepository? _valueAddedTaxRepository;
    private IPosRepository? _posRepository;
    private IUserTaskRepository? _userTaskRepository;
    private ISmsTemplateRepository? _smsTemplateRepository;
    private IAlarmRepository? _alarmRepository;
    private IAutoPrintRepository? _autoPrintRepository;
    private IAutoPrintReportsRepository? _autoPrintReportsRepository;
    private IDetailAccountGroupRepository? _detailAccountGroupRepository;
    private IBaseFactorRepository? _baseFactorRepository;
    private IDocumentRepository? _documentRepository;
    private INoteDocumentRepository? _noteDocumentRepository;
    private IBankStatementRepository? _bankStatementRepository;
    private IStandardDescriptionRepository? _standardDescriptionRepository;
    private IReferenceDocumentRepository? _referenceDocumentRepository;
    private ICodeingSettingRepository? _codeingSettingRepository;
    private ICommercialBookRepository? _commercialBookRepository;
    private IPriceListTypeRepository? _priceListTypeRepository;
    private IPriceListRepository? _priceListRepository;
    private IDiscountRepository? _discountRepository;
    private IInvoiceRepository? _invoiceRepository;
    /// <summary>
    /// The declaration is split across two lines but is an ordinary nullable cache field like the
    /// others.
    /// </summary>
    private IShoppingCenterRepository?
        _shoppingCenterRepository;
    private ISettlementTypeRepository? _settlementTypeRepository;
    private IScaleRepository? _scaleRepository;
    private IDocumentTypeRepository? _documentTypeRepository;
    private IPosCashDeskRepository? _posCashDeskRepository;
    private IWaitingListRepository? _waitingListRepository;
    private IShopSettlementRepository? _shopSettlementRepository;
    private ISaleModelRepository? _saleModelRepository;
    private IZoneRepository? _zoneRepository;
    private IWareHouseDocumentRepository? _wareHouseDocumentRepository;
    private IProductRepository? _productRepository;
    private IModifierRepository? _modifierRepository;
    private IDefaultSummaryRepository? _defaultSummaryRepository;
    private IStoreRepository? _storeRepository;
    private IUnitRepository? _unitRepository;
    private IPhoneBookRepository? _phoneBookRepository;
    private IDashboardRepository? _dashboardRepository;
    private IProductGroupRepository? _productGroupRepository;
    private IWareHouseHandlingRepository? _wareHouseHandlingRepository;
    private IFinanceDepartmentGroupRepository? _financeDepartmentGroupRepository;
    private IProductLabelPrintTemplateRepository? _productLabelPrintTemplateRepository;
    private IBulletinRepository? _bulletinRepository;
    private IFiscalYearRepository? _fiscalYearRepository;
    private ICurrencyTypeRepository? _currencyTypeRepository;
    private ICurrencyRateRepository? _currencyRateRepository;
    private ICorrespondentGroupRepository? _correspondentGroupRepository;
    private ICorrespondentRepository? _correspondentRepository;
    private IUserRepository? _userRepository;
    private ISmsRepository? _smsRepository;
    private IAttachmentRepository? _attachmentRepository;
    private IRecycleRepository? _recycleRepository;
    private IReportRepository? _reportRepository;
    private IEmailCenterRepository? _emailCenterRepository;
    private ICompanyInfoRepository? _companyInfoRepository;
    private IBranchRepository? _branchRepository;
    private IRoleRepository? _roleRepository;
    private ICapitalistRepository? _capitalistRepository;
    private ICapitalistTypeRepository? _capitalistTypeRepository;
    /// <summary>
    /// Backs the CapitalDocumentRepository property despite its different name.
    /// </summary>
    private ICapitalDocumentRepository? _capitalistDocumentRepository;
    private IChequeBookRepository? _chequeBookRepository;
    /// <summary>
    /// Backs CostIncomeTypeRepository, not a property named after the field.
    /// </summary>
    private ICostIncomeTypeRepository? _costIncomeRepository;
    private IBankAccountRepository? _bankAccountRepository;
    private IWalletRepository? _walletRepository;
    private ICashDeskRepository? _cashDeskRepository;
    private ITreasuryDocumentRepository? _treasuryDocumentRepository;
    private IFundTransferRequestRepository? _fundTransferRequestRepository;
    private ICashFlowRepository? _cashFlowRepository;
    private IContractTypeRepository? _contractTypeRepository;
    private IContractTypeDetailRepository? _contractTypeDetailRepository;
    private ILoanRepository? _loanRepository;
    private ILoanTypeRepository? _loanTypeRepository;
    private IServiceLocationRepository? _serviceLocationRepository;
    private IWorkshopRepository? _workshopRepository;
    private IWageRulingRepository? _wageRulingRepository;
    private IInsuranceJobRepository? _insuranceJobRepository;
    private IEducationTypeRepository? _educationTypeRepository;
    private IPersonnelRepository? _personnelRepository;
    private IPersonnelPerformanceRepository? _personnelPerformanceRepository;
    private IOrganizationalPositionRepository? _organizationalPositionRepository;
    private IWageReceiptRepository? _wageReceiptRepository;
    private ISummaryFormRepository? _summaryFormRepository;
    private IWageFactorRepository? _wageFactorRepository;
    private ITaxRateRepository? _taxRateRepository;
    private ITreatyRowRepository? _treatyRowRepository;
    private ILockRepository? _lockRepository;
    private IExtendedRepository? _extendedRepository;
    /// <summary>
    /// Backs the UserPollRepository property, which builds a PollAnswerRepository.
    /// </summary>
    private IPollAnswerRepository? _userPollRepository;
    private IMainMenuRepository? _mainMenuRepository;
    private IFormulaRepository? _formulaRepository;
    private IRequestRepository? _requestRepository;
    private IForecastRepository? _forecastRepository;
    private IOrderRepository? _orderRepository;
    private ICostTypeRepository? _costTypeRepository;
    private IPointOfSaleRepository? _pointOfSaleRepository;
    private IMenuRepository? _menuRepository;
    private IMenuCategoryRepository? _menuCategoryRepository;
    private IHallRepository? _hallRepository;
    private IOrderingRepository? _orderingRepository;
    private ICourierRepository? _courierRepository;
    private INotifyCenterRepository? _notifyCenterRepository;
    private IDigitalMenuLinkRepository? _digitalMenuLinkRepository;
    private ICallHistoryRepository? _callHistoryRepository;
    private IMasterRepository? _masterRepository;
    /// <summary>
    /// The fields from here down are stored only to be forwarded into repository constructors; this
    /// class's own methods never call them.
    /// </summary>
    private readonly ITokenHelper _tokenHelper;
    /// <summary>
    /// Passed as the first argument to every repository built here.
    /// </summary>
    private readonly IConnectionContext _connectionContext;
    private readonly ITranslate _translate;
    /// <summary>
    /// Used by a single repository, MainMenuRepository.
    /// </summary>
    private readonly IMapper _mapper;
    /// <summary>
    /// This and _featureManager are used only by AutoPrintReportsRepository.
    /// </summary>
    private readonly IMediator _mediator;
    private readonly IFeatureManager _featureManager;
    /// <summary>
    /// Used only by WebSessionRepository.
    /// </summary>
    private readonly IWebSessionWriteContext _webSessionWriteContext;

    /// <summary>
    /// Opens the connection before returning, so constructing a unit acquires a live connection at
    /// once. With isTransaction true it also begins one transaction using the parameterless
    /// BeginTransaction, which takes the provider's default isolation level. If Open or
    /// BeginTransaction throws, no instance reaches the caller, so this class's Dispose never runs
    /// and the passed-in connection stays with its creator.
    /// </summary>
    public UnitOfWork(IDbConnection dbConnection,
        IConnectionContext connectionContext,
        ITokenHelper tokenHelper,
        ITranslate translate,
        bool isTransaction,
        IMapper mapper,
        IMediator mediator,
        IFeatureManager featureManager,
        IWebSessionWriteContext webSessionWriteContext)
    {
        _tokenHelper = tokenHelper;
        _connectionContext = connectionContext;
        _translate = translate;
        // Assigned before Open because the following steps and every later method work through
        // this field.
        _sqlConnection = dbConnection;
        _mapper = mapper;
        // Must come before BeginTransaction, because ADO.NET providers refuse to begin a
        // transaction on a closed connection. The assignments after this point run only if Open
        // and BeginTransaction both succeed.
        _sqlConnection.Open();
        if (isTransaction)
        {
            // The only transaction this unit ever creates; SaveChanges commits it and nothing
            // begins a replacement.
            _transaction = _sqlConnection.BeginTransaction();
        }
        _mediator = mediator;
        _featureManager = featureManager;
        _webSessionWriteContext = webSessionWriteContext;
    }

    /// <summary>
    /// The ??= operator evaluates the constructor only while the field is null, stores the result
    /// and returns it. The first read of ClubGroupSettingRepository builds one repository; every
    /// later read on the same unit returns that same object.
    /// </summary>
    public IClubGroupSettingRepository ClubGroupSettingRepository => _clubGroupSettingRepository ??= new RENNOTIA.Valtelix.Infrastructure.Persistence.CustomerClub.Group.ClubGroupSettingRepository(_connectionContext, _tokenHelper, _translate);

    public IClubGroupRepository ClubGroupRepository => _clubGroupRepository ??= new RENNOTIA.Valtelix.Infrastructure.Persistence.CustomerClub.Group.ClubGroupRepository(_connectionContext, _tokenHelper, _translate);

    public IClubGroupQueryRepository ClubGroupQueryRepository => _clubGroupQueryRepository ??= new RENNOTIA.Valtelix.Infrastructure.Persistence.CustomerClub.Group.ClubGroupQueryRepository(_connectionContext, _tokenHelper, _translate);

    /// <summary>
    /// Campaign and most survey repositories receive only the connection context;
    /// SurveyResponseDetailRepository also gets the token helper and translator.
    /// </summary>
    public ICampaignRepository CampaignRepository => _campaignRepository ??= new RENNOTIA.Valtelix.Infrastructure.Persistence.CustomerClub.CampaignRepository(_connectionContext);

    public IQuestionRepository QuestionRepository => _questionRepository ??= new RENNOTIA.Valtelix.Infrastructure.Persistence.CustomerClub.Survey.QuestionRepository(_connectionContext);

    public ISurveyInfoRepository SurveyInfoRepository => _surveyInfoRepository ??= new RENNOTIA.Valtelix.Infrastructure.Persistence.CustomerClub.Survey.SurveyInfoRepository(_connectionContext);

    public ISurveyResponseRepository SurveyResponseRepository => _surveyResponseRepository ??= new RENNOTIA.Valtelix.Infrastructure.Persistence.CustomerClub.Survey.SurveyResponseRepository(_connectionContext);

    public ISurveyLinkRepository SurveyLinkRepository => _surveyLinkRepository ??= new RENNOTIA.Valtelix.Infrastructure.Persistence.CustomerClub.Survey.SurveyLinkRepository(_connectionContext);

    public ISurveyResponseDetailRepository SurveyResponseDetailRepository => _surveyResponseDetailRepository ??= new RENNOTIA.Valtelix.Infrastructure.Persistence.CustomerClub.Survey.SurveyResponseDetailRepository(_connectionContext, _tokenHelper, _translate);

    /// <summary>
    /// Resolved from the Base sub-namespace, unlike the Accounting repositories that follow.
    /// </summary>
    public IBaseFactorRepository BaseFactorRepository => _baseFactorRepository ??= new RENNOTIA.Valtelix.Infrastructure.Persistence.Base.BaseFactorRepository(_connectionContext, _tokenHelper, _translate);
    public IDocumentRepository DocumentRepository => _documentRepository ??= new RENNOTIA.Valtelix.Infrastructure.Persistence.Accounting.DocumentRepository(_connectionContext, _tokenHelper, _translate);
    public INoteDocumentRepository NoteDocumentRepository => _noteDocumentRepository ??= new RENNOTIA.Valtelix.Infrastructure.Persistence.Accounting.NoteDocumentRepository(_connectionContext, _tokenHelper, _translate);
    public IBankStatementRepository BankStatementRepository => _bankStatementRepository ??= new RENNOTIA.Valtelix.Infrastructure.Persistence.Accounting.BankStatementRepository(_connectionContext, _tokenHelper, _translate);
    public IStandardDescriptionRepository StandardDescriptionRepository => _standardDescriptionRepository ??= new RENNOTIA.Valtelix.Infrastructure.Persistence.Accounting.StandardDescriptionRepository(_connectionContext, _tokenHelper, _translate);

    /// <summary>
    /// Passes _translate before _tokenHelper, the reverse of most neighbours; keep the order of
    /// this repository's own constructor when editing.
    /// </summary>
    public IReferenceDocumentRepository ReferenceDocumentRepository => _referenceDocumentRepository ??= new RENNOTIA.Valtelix.Infrastructure.Persistence.Accounting.ReferenceDocumentRepository(_connectionContext, _translate, _tokenHelper);

    /// <summary>
    /// Also takes _translate before _tokenHelper.
    /// </summary>
    public ICodeingSettingRepository CodeingSettingRepository => _codeingSettingRepository ??= new RENNOTIA.Valtelix.Infrastructure.Persistence.Accounting.CodeingSettingRepository(_connectionContext, _translate, _tokenHelper);

    /// <summary>
    /// The short prefixes such as Accounting., Treasury., Sale., Restaurant. and Persistence.
    /// resolve by walking up the enclosing RENNOTIA.Valtelix.Infrastructure.Persistence namespace.
    /// They reach the same namespaces as the fully qualified names used elsewhere.
    /// </summary>
    public ICommercialBookRepository CommercialBookRepository => _commercialBookRepository ??= new Accounting.CommercialBookRepository(_connectionContext);

    /// <summary>
    /// Most Sale repositories take only the connection context; the exceptions below add the token
    /// helper, the translator or both.
    /// </summary>
    public IPriceListTypeRepository PriceListTypeRepository => _priceListTypeRepository ??= new RENNOTIA.Valtelix.Infrastructure.Persistence.Sale.PriceListTypeRepository(_connectionContext);

    public IPriceListRepository PriceListRepository => _priceListRepository ??= new RENNOTIA.Valtelix.Infrastructure.Persistence.Sale.PriceListRepository(_connectionContext);

    public IDiscountRepository DiscountRepository => _discountRepository ??= new RENNOTIA.Valtelix.Infrastructure.Persistence.Sale.DiscountRepository(_connectionContext);

    /// <summary>
    /// InvoiceRepository takes the context, token helper and translator in that order.
    /// </summary>
    public IInvoiceRepository InvoiceRepository => _invoiceRepository ??= new RENNOTIA.Valtelix.Infrastructure.Persistence.Sale.InvoiceRepository(_connectionContext, _tokenHelper, _translate);

    /// <summary>
    /// Another repository that takes _translate before _tokenHelper.
    /// </summary>
    public IShoppingCenterRepository ShoppingCenterRepository => _shoppingCenterRepository ??= new RENNOTIA.Valtelix.Infrastructure.Persistence.Sale.ShoppingCenterRepository(_connectionContext, _translate, _tokenHelper);

    public ISettlementTypeRepository SettlementTypeRepository => _settlementTypeRepository ??= new RENNOTIA.Valtelix.Infrastructure.Persistence.Sale.SettlementTypeRepository(_connectionContext);

    public IScaleRepository ScaleRepository => _scaleRepository ??= new RENNOTIA.Valtelix.Infrastructure.Persistence.Sale.ScaleRepository(_connectionContext);

    /// <summary>
    /// Listed among the Sale repositories but built from the WareHouse namespace.
    /// </summary>
    public IDocumentTypeRepository DocumentTypeRepository => _documentTypeRepository ??= new RENNOTIA.Valtelix.Infrastructure.Persistence.WareHouse.DocumentTypeRepository(_connectionContext);

    /// <summary>
    /// Receives the token helper but no translator.
    /// </summary>
    public IPosCashDeskRepository PosCashDeskRepository => _posCashDeskRepository ??= new RENNOTIA.Valtelix.Infrastructure.Persistence.Sale.PosCashDeskRepository(_connectionContext, _tokenHelper);

    public IWaitingListRepository WaitingListRepository => _waitingListRepository ??= new RENNOTIA.Valtelix.Infrastructure.Persistence.Sale.WaitingListRepository(_connectionContext);

    /// <summary>
    /// Receives the translator but no token helper.
    /// </summary>
    public IShopSettlementRepository ShopSettlementRepository => _shopSettlementRepository ??= new RENNOTIA.Valtelix.Infrastructure.Persistence.Sale.ShopSettlementRepository(_connectionContext, _translate);

    public ISaleModelRepository SaleModelRepository => _saleModelRepository ??= new RENNOTIA.Valtelix.Infrastructure.Persistence.Sale.SaleModelRepository(_connectionContext);

    public IZoneRepository ZoneRepository => _zoneRepository ??= new RENNOTIA.Valtelix.Infrastructure.Persistence.Sale.ZoneRepository(_connectionContext);

    /// <summary>
    /// Warehouse document and store repositories take context, token helper and translator in that
    /// order.
    /// </summary>
    public IWareHouseDocumentRepository WareHouseDocumentRepository => _wareHouseDocumentRepository ??= new RENNOTIA.Valtelix.Infrastructure.Persistence.WareHouse.WareHouseDocumentRepository(_connectionContext, _tokenHelper, _translate);

    /// <summary>
    /// Takes _translate before _tokenHelper, unlike WareHouseDocumentRepository above.
    /// </summary>
    public IProductRepository ProductRepository => _productRepository ??= new RENNOTIA.Valtelix.Infrastructure.Persistence.WareHouse.ProductRepository(_connectionContext, _translate, _tokenHelper);

    public IModifierRepository ModifierRepository => _modifierRepository ??= new RENNOTIA.Valtelix.Infrastructure.Persistence.WareHouse.ModifierRepository(_connectionContext);

    public IDefaultSummaryRepository DefaultSummaryRepository => _defaultSummaryRepository ??= new RENNOTIA.Valtelix.Infrastructure.Persistence.WareHouse.DefaultSummaryRepository(_connectionContext);

    public IStoreRepository StoreRepository => _storeRepository ??= new RENNOTIA.Valtelix.Infrastructure.Persistence.WareHouse.StoreRepository(_connectionContext, _tokenHelper, _translate);

    public IUnitRepository UnitRepository => _unitRepository ??= new RENNOTIA.Valtelix.Infrastructure.Persistence.WareHouse.UnitRepository(_connectionContext);

    public IPhoneBookRepository PhoneBookRepository => _phoneBookRepository ??= new RENNOTIA.Valtelix.Infrastructure.Persistence.WareHouse.PhoneBookRepository(_connectionContext);

    public IDashboardRepository DashboardRepository => _dashboardRepository ??= new Persistence.General.DashboardRepository(_connectionContext);

    public IProductGroupRepository ProductGroupRepository => _productGroupRepository ??= new Persistence.WareHouse.ProductGroupRepository(_connectionContext);

    /// <summary>
    /// Receives the token helper only.
    /// </summary>
    public IWareHouseHandlingRepository WareHouseHandlingRepository => _wareHouseHandlingRepository ??= new Persistence.WareHouse.WareHouseHandlingRepository(_connectionContext, _tokenHelper);

    public IFinanceDepartmentGroupRepository FinanceDepartmentGroupRepository => _financeDepartmentGroupRepository ??= new Persistence.WareHouse.FinanceDepartmentGroupRepository(_connectionContext);

    /// <summary>
    /// Written with an explicit get block, which behaves the same as the expression-bodied
    /// properties around it; it passes only the context and translator.
    /// </summary>
    public IProductLabelPrintTemplateRepository ProductLabelPrintTemplateRepository { get => _productLabelPrintTemplateRepository ??= new RENNOTIA.Valtelix.Infrastructure.Persistence.WareHouse.ProductLabelPrintTemplateRepository(_connectionContext, _translate); }
    /// <summary>
    /// Bulletin and fiscal-year repositories take the context, token helper and translator.
    /// </summary>
    public IBulletinRepository BulletinRepository => _bulletinRepository ??= new RENNOTIA.Valtelix.Infrastructure.Persistence.General.BulletinRepository(_connectionContext, _tokenHelper, _translate);

    public IFiscalYearRepository FiscalYearRepository => _fiscalYearRepository ??= new RENNOTIA.Valtelix.Infrastructure.Persistence.General.FiscalYearRepository(_connectionContext, _tokenHelper, _translate);

    /// <summary>
    /// The General repositories from here to BranchRepository take only the connection context.
    /// </summary>
    public ISmsRepository SmsRepository => _smsRepository ??= new Persistence.General.SmsRepository(_connectionContext);

    public IAttachmentRepository AttachmentRepository => _attachmentRepository ??= new Persistence.General.AttachmentRepository(_connectionContext);

    public IRecycleRepository RecycleRepository => _recycleRepository ??= new Persistence.General.RecycleRepository(_connectionContext);

    public IReportRepository ReportRepository => _reportRepository ??= new Persistence.General.ReportRepository(_connectionContext);

    public IEmailCenterRepository EmailCenterRepository => _emailCenterRepository ??= new Persistence.General.EmailCenterRepository(_connectionContext);

    public ICompanyInfoRepository CompanyInfoRepository => _companyInfoRepository ??= new Persistence.General.CompanyInfoRepository(_connectionContext);

    public IBranchRepository BranchRepository => _branchRepository ??= new Persistence.General.BranchRepository(_connectionContext);

    /// <summary>
    /// Receives the token helper but no translator.
    /// </summary>
    public IRoleRepository RoleRepository => _roleRepository ??= new Persistence.General.RoleRepository(_connectionContext, _tokenHelper);

    /// <summary>
    /// The short Treasury prefix names the same namespace as the Persistence.Treasury prefix used
    /// below.
    /// </summary>
    public ICapitalistRepository CapitalistRepository => _capitalistRepository ??= new Treasury.CapitalistRepository(_connectionContext, _tokenHelper, _translate);

    public ICapitalistTypeRepository CapitalistTypeRepository => _capitalistTypeRepository ??= new Treasury.CapitalistTypeRepository(_connectionContext);

    /// <summary>
    /// Cached in _capitalistDocumentRepository and built with _translate before _tokenHelper.
    /// </summary>
    public ICapitalDocumentRepository CapitalDocumentRepository => _capitalistDocumentRepository ??= new Persistence.Treasury.CapitalDocumentRepository(_connectionContext, _translate, _tokenHelper);

    public IChequeBookRepository ChequeBookRepository => _chequeBookRepository ??= new Persistence.Treasury.ChequeBookRepository(_connectionContext, _tokenHelper, _translate);

    /// <summary>
    /// Cached in _costIncomeRepository and given only the context and token helper.
    /// </summary>
    public ICostIncomeTypeRepository CostIncomeTypeRepository => _costIncomeRepository ??= new Persistence.Treasury.CostIncomeTypeRepository(_connectionContext, _tokenHelper);

    public IBankAccountRepository BankAccountRepository => _bankAccountRepository ??= new Persistence.Treasury.BankAccountRepository(_connectionContext, _tokenHelper, _translate);

    /// <summary>
    /// Receives the translator but no token helper.
    /// </summary>
    public IWalletRepository WalletRepository => _walletRepository ??= new Persistence.Treasury.WalletRepository(_connectionContext, _translate);

    public ICashDeskRepository CashDeskRepository => _cashDeskRepository ??= new Persistence.Treasury.CashDeskRepository(_connectionContext, _tokenHelper);

    /// <summary>
    /// Takes _translate before _tokenHelper.
    /// </summary>
    public ITreasuryDocumentRepository TreasuryDocumentRepository => _treasuryDocumentRepository ??= new Persistence.Treasury.TreasuryDocumentRepository(_connectionContext, _translate, _tokenHelper);

    public IFundTransferRequestRepository FundTransferRequestRepository => _fundTransferRequestRepository ??= new Persistence.Treasury.FundTransferRequestRepository(_connectionContext, _tokenHelper);

    public ICashFlowRepository CashFlowRepository => _cashFlowRepository ??= new Persistence.Treasury.CashFlowRepository(_connectionContext, _translate);

    /// <summary>
    /// Among the Salary repositories, only ContractType, ServiceLocation, WageRuling and
    /// WageReceipt receive the translator; the rest take just the context.
    /// </summary>
    public IContractTypeRepository ContractTypeRepository => _contractTypeRepository ??= new Persistence.Salary.ContractTypeRepository(_connectionContext, _translate);

    public IContractTypeDetailRepository ContractTypeDetailRepository => _contractTypeDetailRepository ??= new Persistence.Salary.ContractTypeDetailRepository(_connectionContext);

    public ILoanRepository LoanRepository => _loanRepository ??= new Persistence.Salary.LoanRepository(_connectionContext);

    public ILoanTypeRepository LoanTypeRepository => _loanTypeRepository ??= new Persistence.Salary.LoanTypeRepository(_connectionContext);

    public IServiceLocationRepository ServiceLocationRepository => _serviceLocationRepository ??= new Persistence.Salary.ServiceLocationRepository(_connectionContext, _translate);

    public IWorkshopRepository WorkshopRepository => _workshopRepository ??= new Persistence.Salary.WorkshopRepository(_connectionContext);

    public IWageRulingRepository WageRulingRepository => _wageRulingRepository ??= new Persistence.Salary.WageRulingRepository(_connectionContext, _translate);

    public IInsuranceJobRepository InsuranceJobRepository => _insuranceJobRepository ??= new Persistence.Salary.InsuranceJobRepository(_connectionContext);

    public IEducationTypeRepository EducationTypeRepository => _educationTypeRepository ??= new Persistence.Salary.EducationTypeRepository(_connectionContext);

    public IPersonnelRepository PersonnelRepository => _personnelRepository ??= new Persistence.Salary.PersonnelRepository(_connectionContext);

    public IPersonnelPerformanceRepository PersonnelPerformanceRepository => _personnelPerformanceRepository ??= new Persistence.Salary.PersonnelPerformanceRepository(_connectionContext);

    public IOrganizationalPositionRepository OrganizationalPositionRepository => _organizationalPositionRepository ??= new Persistence.Salary.OrganizationalPositionRepository(_connectionContext);

    public IWageReceiptRepository WageReceiptRepository => _wageReceiptRepository ??= new Persistence.Salary.WageReceiptRepository(_connectionContext, _translate);

    public ISummaryFormRepository SummaryFormRepository => _summaryFormRepository ??= new Persistence.Salary.SummaryFormRepository(_connectionContext);

    public IWageFactorRepository WageFactorRepository => _wageFactorRepository ??= new Persistence.Salary.WageFactorRepository(_connectionContext);

    public ITaxRateRepository TaxRateRepository => _taxRateRepository ??= new Persistence.Salary.TaxRateRepository(_connectionContext);

    public ITreatyRowRepository TreatyRowRepository => _treatyRowRepository ??= new Persistence.Salary.TreatyRowRepository(_connectionContext);

    /// <summary>
    /// Receives only the connection context, while ExtendedRepository below also gets the
    /// translator.
    /// </summary>
    public ILockRepository LockRepository => _lockRepository ??= new Persistence.Extended.LockRepository(_connectionContext);

    public IExtendedRepository ExtendedRepository => _extendedRepository ??= new Persistence.Extended.ExtendedRepository(_connectionContext, _translate);

    /// <summary>
    /// The property name and its field use "UserPoll", while the type built is PollAnswerRepository
    /// from the Common namespace.
    /// </summary>
    public IPollAnswerRepository UserPollRepository => _userPollRepository ??= new Persistence.Common.PollAnswerRepository(_connectionContext);

    /// <summary>
    /// The only repository given the AutoMapper instance.
    /// </summary>
    public IMainMenuRepository MainMenuRepository => _mainMenuRepository ??= new Persistence.Common.MainMenu.MainMenuRepository(_connectionContext, _mapper);

    /// <summary>
    /// Every Production repository takes the context, token helper and translator.
    /// </summary>
    public IFormulaRepository FormulaRepository => _formulaRepository ??= new Persistence.Production.FormulaRepository(_connectionContext, _tokenHelper, _translate);

    public IRequestRepository RequestRepository => _requestRepository ??= new Persistence.Production.RequestRepository(_connectionContext, _tokenHelper, _translate);

    public IForecastRepository ForecastRepository => _forecastRepository ??= new Persistence.Production.ForecastRepository(_connectionContext, _tokenHelper, _translate);

    public IOrderRepository OrderRepository => _orderRepository ??= new Persistence.Production.OrderRepository(_connectionContext, _tokenHelper, _translate);

    public ICostTypeRepository CostTypeRepository => _costTypeRepository ??= new Persistence.Production.CostTypeRepository(_connectionContext, _tokenHelper, _translate);

    /// <summary>
    /// Restaurant repositories up to HallRepository take all three; OrderingRepository and
    /// CourierRepository take only the context and token helper.
    /// </summary>
    public IPointOfSaleRepository PointOfSaleRepository => _pointOfSaleRepository ??= new Persistence.Restaurant.PointOfSaleRepository(_connectionContext, _tokenHelper, _translate);

    public IMenuRepository MenuRepository => _menuRepository ??= new Persistence.Restaurant.MenuRepository(_connectionContext, _tokenHelper, _translate);

    public IMenuCategoryRepository MenuCategoryRepository => _menuCategoryRepository ??= new Persistence.Restaurant.MenuCategoryRepository(_connectionContext, _tokenHelper, _translate);

    public IHallRepository HallRepository => _hallRepository ??= new Persistence.Restaurant.HallRepository(_connectionContext, _tokenHelper, _translate);

    public IOrderingRepository OrderingRepository => _orderingRepository ??= new Persistence.Restaurant.OrderingRepository(_connectionContext, _tokenHelper);

    public ICourierRepository CourierRepository => _courierRepository ??= new Persistence.Restaurant.CourierRepository(_connectionContext, _tokenHelper);

    /// <summary>
    /// Receives only the connection context.
    /// </summary>
    public INotifyCenterRepository NotifyCenterRepository => _notifyCenterRepository ??= new Persistence.Notify.NotifyCenterRepository(_connectionContext);

    /// <summary>
    /// Uses the short Restaurant prefix, which names the same namespace as Persistence.Restaurant
    /// above.
    /// </summary>
    public IDigitalMenuLinkRepository DigitalMenuLinkRepository => _digitalMenuLinkRepository ??= new Restaurant.DigitalMenuLinkRepository(_connectionContext);

    public ICallHistoryRepository CallHistoryRepository => _callHistoryRepository ??= new Restaurant.CallHistoryRepository(_connectionContext);

    /// <summary>
    /// Named without any namespace prefix and built with the context and token helper.
    /// </summary>
    public IMasterRepository MasterRepository => _masterRepository ??= new MasterRepository(_connectionContext, _tokenHelper);

    /// <summary>
    /// Cached in _accountGroupRepository, whose name differs from the property.
    /// </summary>
    public IGroupAccountRepository GroupAccountRepository => _accountGroupRepository ??= new Persistence.Accounting.GroupAccountRepository(_connectionContext, _tokenHelper, _translate);

    /// <summary>
    /// Cached in _generalLedgerRepository, whose name differs from the property.
    /// </summary>
    public ILedgerAccountRepository LedgerAccountRepository => _generalLedgerRepository ??= new Persistence.Accounting.LedgerAccountRepository(_connectionContext, _tokenHelper, _translate);

    public ISubsidiaryAccountRepository SubsidiaryAccountRepository => _subsidiaryAccountRepository ??= new Persistence.Accounting.SubsidiaryAccountRepository(_connectionContext, _tokenHelper, _translate);

    public ISubsidiaryFloatingRepository SubsidiaryFloatingRepository => _subsidiaryFloatingRepository ??= new Persistence.Accounting.SubsidiaryFloatingRepository(_connectionContext);

    /// <summary>
    /// Uses the short Accounting prefix and takes only the context.
    /// </summary>
    public IAccountingDocumentItemRepository AccountingDocumentItemRepository => _accountingDocumentItemRepository ??= new Accounting.AccountingDocumentItemRepository(_connectionContext);

    public IDictionaryRepository DictionaryRepository => _dictionaryRepository ??= new Persistence.Translation.DictionaryRepository(_connectionContext);

    public ILanguageRepository LanguageRepository => _languageRepository ??= new Persistence.Translation.LanguageRepository(_connectionContext);

    public IDetailAccountRepository DetailAccountRepository => _detailAccountRepository ??= new Persistence.Accounting.DetailAccountRepository(_connectionContext, _tokenHelper, _translate);

    public IBarcodeRepository BarcodeRepository => _barcodeRepository ??= new Persistence.WareHouse.BarcodeRepository(_connectionContext);

    /// <summary>
    /// The only repository that receives _webSessionWriteContext; its property type is
    /// IWebASessionRepository.
    /// </summary>
    public IWebASessionRepository WebSessionRepository => _webSessionRepository ??= new Persistence.Extended.WebSessionRepository(_connectionContext, _webSessionWriteContext);

    public IKeyValueRepository KeyValueRepository => _keyValueRepository ??= new Persistence.General.KeyValueRepository(_connectionContext);

    /// <summary>
    /// Built from the Sale namespace with the context and token helper.
    /// </summary>
    public IValueAddedTaxRepository ValueAddedTaxRepository => _valueAddedTaxRepository ??= new Sale.ValueAddedTaxRepository(_connectionContext, _tokenHelper);

    public ICorrespondentRepository CorrespondentRepository => _correspondentRepository ??= new Persistence.General.CorrespondentRepository(_connectionContext, _tokenHelper, _translate);

    /// <summary>
    /// Listed with the general repositories but built from the Treasury namespace.
    /// </summary>
    public IPosRepository PosRepository => _posRepository ??= new Persistence.Treasury.PosRepository(_connectionContext, _tokenHelper, _translate);

    public IUserTaskRepository UserTaskRepository => _userTaskRepository ??= new Persistence.General.UserTaskRepository(_connectionContext, _tokenHelper);

    /// <summary>
    /// Built from the SmsCenter namespace with the context, token helper and translator.
    /// </summary>
    public ISmsTemplateRepository SmsTemplateRepository => _smsTemplateRepository ??= new SmsCenter.SmsTemplateRepository(_connectionContext, _tokenHelper, _translate);

    public IUserRepository UserRepository => _userRepository ??= new Persistence.General.UserRepository(_connectionContext, _tokenHelper, _translate);

    public IAlarmRepository AlarmRepository => _alarmRepository ??= new Persistence.General.AlarmRepository(_connectionContext);

    public IAutoPrintRepository AutoPrintRepository => _autoPrintRepository ??= new Persistence.General.AutoPrintRepository(_connectionContext);

    /// <summary>
    /// The only repository given _mediator and _featureManager, in addition to the context and
    /// token helper.
    /// </summary>
    public IAutoPrintReportsRepository AutoPrintReportsRepository => _autoPrintReportsRepository ??= new Persistence.General.AutoPrintReportsRepository(_connectionContext, _tokenHelper, _mediator, _featureManager);

    public ICurrencyTypeRepository CurrencyTypeRepository => _currencyTypeRepository ??= new Persistence.General.CurrencyTypeRepository(_connectionContext, _tokenHelper, _translate);

    public ICurrencyRateRepository CurrencyRateRepository => _currencyRateRepository ??= new Persistence.General.CurrencyRateRepository(_connectionContext, _tokenHelper, _translate);

    public ICorrespondentGroupRepository CorrespondentGroupRepository => _correspondentGroupRepository ??= new Persistence.General.CorrespondentGroupRepository(_connectionContext, _tokenHelper, _translate);

    public IDetailAccountGroupRepository DetailAccountGroupRepository => _detailAccountGroupRepository ??= new Persistence.Accounting.DetailAccountGroupRepository(_connectionContext, _tokenHelper, _translate);

    /// <summary>
    /// Returns the connection opened in the constructor, not a new one. With SqlClient, a command
    /// sent on this connection while the transaction is pending must carry that transaction, so
    /// pair it with GetTransaction.
    /// </summary>
    public IDbConnection GetConnection()
    {
        return _sqlConnection;
    }
    /// <summary>
    /// Returns null when the unit was built with isTransaction false. After SaveChanges it still
    /// returns the transaction object, which has by then been committed and disposed.
    /// </summary>
    public IDbTransaction? GetTransaction()
    {
        return _transaction;
    }
    /// <summary>
    /// Commits the unit's single transaction and always disposes it, so a unit commits at most
    /// once. It does not begin a new transaction, and repositories read later still get the same
    /// cached instances.
    /// </summary>
    public void SaveChanges()
    {
        // Returns quietly when there is no transaction. With providers such as SqlClient, the
        // transaction's Connection becomes null once it is committed, rolled back or disposed, so
        // a second SaveChanges call returns here instead of committing twice.
        if (_transaction == null || _transaction.Connection == null)
        {
            return;
        }
        try
        {
            // Sends the commit for every command run under this transaction since the constructor.
            _transaction.Commit();
        }
        catch
        {
            // Undoes the work before the exception leaves. If Rollback itself throws, that
            // exception propagates in place of the commit failure.
            _transaction.Rollback();
            // The bare throw rethrows the commit exception with its original stack trace.
            throw;
        }
        finally
        {
            // Runs after success and failure alike. The field keeps the disposed object, which is
            // why the Connection check above is what stops reuse.
            _transaction.Dispose();
        }
    }

    /// <summary>
    /// Runs the full cleanup and keeps the garbage collector from calling a finalizer for this
    /// object.
    /// </summary>
    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }
    /// <summary>
    /// Public, and acts only when disposing is true; Dispose(false) does nothing in either branch.
    /// Cached repositories are not disposed here.
    /// </summary>
    public void Dispose(bool disposing)
    {
        // Branch for units built with isTransaction false: there is only the connection to
        // release.
        if (_transaction == null)
        {
            if (disposing)
            {
                _sqlConnection.Dispose();
            }
            return;
        }
        // Branch for units that began a transaction, whether or not SaveChanges has run.
        if (disposing)
        {
            // Disposed before the connection it belongs to. With SqlClient, disposing an
            // uncommitted transaction rolls it back, so a unit disposed without SaveChanges
            // discards its work. After a successful SaveChanges the transaction was already
            // disposed, so this call depends on Dispose being repeatable.
            _transaction.Dispose();
            // Disposed last because the transaction above depends on it.
            _sqlConnection.Dispose();
        }
    }

}
