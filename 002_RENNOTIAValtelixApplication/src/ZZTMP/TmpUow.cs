using RENNOTIA.Valtelix.Application.Contracts.IBaseRepository;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Accounting;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.CustomerClub.Group;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.CustomerClub.Survey;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.General;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Restaurant;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.WareHouse;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;

namespace RENNOTIA.Valtelix.Application.Contracts.IRepositories;
/// <summary>
/// One unit of work exposes every repository, so they all share the same lifetime and one
/// SaveChanges call.
/// </summary>
public interface IUnitOfWork : IDisposable
{
    #region Accounting
    IAccountingDocumentItemRepository AccountingDocumentItemRepository { get; }
    #endregion Accounting

    #region Translation
    #endregion Translation

    IBarcodeRepository BarcodeRepository { get; }
    /// <summary>
    /// The property name leaves the A out of the interface name, so search for both spellings when
    /// renaming.
    /// </summary>

    #region General
    #endregion General

    #region Sms Center
    #endregion Sms Center


    #region Customer Club & Group
    IClubGroupQueryRepository ClubGroupQueryRepository { get; }
    #endregion Customer Club & Group

    #region Campaign

    #region Survey
    ISurveyLinkRepository SurveyLinkRepository { get; }
    #endregion Survey
    #endregion Campaign


    #region Docoments

    #endregion Docoments

    #region Sale
    #region PriceList
    #endregion PriceList
    #endregion Sale

    #region WareHouse
    IProductRepository ProductRepository { get; }
    IModifierRepository ModifierRepository { get; }
    IDefaultSummaryRepository DefaultSummaryRepository { get; }
    IStoreRepository StoreRepository { get; }
    IUnitRepository UnitRepository { get; }
    IDashboardRepository DashboardRepository { get; }
    IWareHouseHandlingRepository WareHouseHandlingRepository { get; }
    IFinanceDepartmentGroupRepository FinanceDepartmentGroupRepository { get; }
    IProductLabelPrintTemplateRepository ProductLabelPrintTemplateRepository { get; }
    #endregion WareHouse

    #region General
    #endregion General

    IReportRepository ReportRepository { get; }

    #region Treasury
    #endregion Treasury

    #region Salary
    #endregion Salary

    /// <summary>
    /// This property's name does not match its IPollAnswerRepository type; go by the type.
    /// </summary>

    #region Restaurant
    IPointOfSaleRepository PointOfSaleRepository { get; }
    IMenuRepository MenuRepository { get; }
    IMenuCategoryRepository MenuCategoryRepository { get; }
    IHallRepository HallRepository { get; }
    ICourierRepository CourierRepository { get; }
    IDigitalMenuLinkRepository DigitalMenuLinkRepository { get; }
    #endregion Restaurant

    #region Production
    #endregion Production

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
