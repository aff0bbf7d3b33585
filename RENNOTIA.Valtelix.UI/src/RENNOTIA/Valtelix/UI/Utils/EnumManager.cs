/*
 * Groups the application's fixed code sets as enums nested in one class, so callers write
 * EnumManager.X, or just X after a using static import. Almost every member carries a
 * DisplayAttribute whose Name is a dotted string under the BackTicks prefix. No ResourceType is
 * set, so that attribute returns the string as written, and any translation must happen in the
 * code that reads it. The assigned numbers are what an int cast yields and what a cast back from
 * int expects. Several enums reuse member names with different numbers, so converting one enum to
 * another through int can land on a differently named member.
 */
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;

namespace RENNOTIA.Valtelix.UI.Utils;

public class EnumManager
{
  #region AccDocumentStateCode
  /// <summary>
  /// Values run from 1 to 4 with nothing at 0. A default or unset field of this type therefore
  /// holds 0, which Enum.IsDefined reports as undefined and ToString prints as "0".
  /// </summary>
  public enum AccDocumentStateCode
  {
    [Display(Name = "BackTicks.note")]
    Note = 1,
    [Display(Name = "BackTicks.temp")]
    Temp = 2,
    [Display(Name = "BackTicks.certain")]
    Certain = 3,
    [Display(Name = "BackTicks.final")]
    Final = 4
  }
  #endregion

  #region AccRemainedState
  /// <summary>
  /// None is 0, so default(AccRemainedState) and any unassigned field of this type read as None.
  /// </summary>
  public enum AccRemainedState
  {
    [Display(Name = "BackTicks.none")]
    None = 0,
    [Display(Name = "BackTicks.debit")]
    Debit = 1,
    [Display(Name = "BackTicks.credit")]
    Credit = 2
  }
  #endregion

  #region AccountType
  /// <summary>
  /// Names are upper case, so ToString and a case-sensitive Enum.Parse use BANK, CASH_DESK and the
  /// others exactly as written.
  /// </summary>
  public enum AccountType
  {
    [Display(Name = "BackTicks.bank")]
    BANK = 1,
    [Display(Name = "BackTicks.cashDesk")]
    CASH_DESK = 2,
    [Display(Name = "BackTicks.customer")]
    CUSTOMER = 3,
    [Display(Name = "BackTicks.account")]
    ACCOUNT = 4
  }
  #endregion

  #region AccountingLevels
  /// <summary>
  /// Numbers match Depth up to Tafsil and then diverge: here Hazine is 5 and Project is 6, while
  /// Depth has Project at 5 and MarkazHazine at 6. So (Depth)(int)AccountingLevels.Project gives
  /// Depth.MarkazHazine.
  /// </summary>
  public enum AccountingLevels
  {
    [Display(Name = "BackTicks.group")]
    Group = 1,
    [Display(Name = "BackTicks.kol")]
    Kol = 2,
    [Display(Name = "BackTicks.moain")]
    Moain = 3,
    [Display(Name = "BackTicks.tafsil")]
    Tafsil = 4,
    [Display(Name = "BackTicks.markazHazine")]
    Hazine = 5,
    [Display(Name = "BackTicks.project")]
    Project = 6
  }
  #endregion

  #region AlarmType
  /// <summary>
  /// All is 0, so an unassigned value of this type is All.
  /// </summary>
  public enum AlarmType
  {
    [Display(Name = "BackTicks.all")]
    All = 0,
    [Display(Name = "BackTicks.chequrIN")]
    ChequeIn = 1,
    [Display(Name = "BackTicks.chequeOut")]
    ChequeOut = 2,
    [Display(Name = "BackTicks.product")]
    Product = 3,
    [Display(Name = "BackTicks.valtelix")]
    Valtelix = 4
  }
  #endregion

  #region CostIncome
  public enum CostIncome
  {
    [Display(Name = "BackTicks.cost")]
    Cost = 1,
    [Display(Name = "BackTicks.income")]
    Income = 2
  }
  #endregion

  #region CustomerType
  /// <summary>
  /// None is -1, not 0. So default(CustomerType) is 0, which matches no member, and code that wants
  /// None must assign it.
  /// </summary>
  public enum CustomerType
  {
    [Display(Name = "BackTicks.none")]
    None = -1,
    [Display(Name = "BackTicks.marketer")]
    Marketer = 1,
    [Display(Name = "BackTicks.personnel")]
    Personnel = 2,
    [Display(Name = "BackTicks.supplier")]
    Supplier = 3,
    [Display(Name = "BackTicks.customer")]
    Customer = 4
  }
  #endregion

  #region DbChangeState
  /// <summary>
  /// Numbering starts at 2; the values 0 and 1 have no member.
  /// </summary>
  public enum DbChangeState
  {
    [Display(Name = "BackTicks.revocate")]
    Revocate = 2,
    [Display(Name = "BackTicks.returnRevocate")]
    ReturnRevocate = 3
  }
  #endregion

  #region DemoType
  /// <summary>
  /// Lower-case names make ToString return acc, com and shop exactly.
  /// </summary>
  public enum DemoType
  {
    [Display(Name = "BackTicks.acc")]
    acc = 0,
    [Display(Name = "BackTicks.com")]
    com = 1,
    [Display(Name = "BackTicks.shop")]
    shop = 2
  }
  #endregion

  #region Depth
  /// <summary>
  /// No values are given, so members number from 0 in declaration order, from Base 0 up to
  /// MarkazHazine 6. Inserting or moving a member renumbers every member after it.
  /// </summary>
  public enum Depth
  {
    [Display(Name = "BackTicks.base")]
    Base,
    [Display(Name = "BackTicks.group")]
    Group,
    [Display(Name = "BackTicks.kol")]
    Kol,
    [Display(Name = "BackTicks.moain")]
    Moain,
    [Display(Name = "BackTicks.tafsil")]
    Tafsil,
    [Display(Name = "BackTicks.project")]
    Project,
    [Display(Name = "BackTicks.markazHazine")]
    MarkazHazine,
  }
  #endregion

  #region DiscountType
  public enum DiscountType
  {
    [Display(Name = "BackTicks.percent")]
    Percent = 1,
    [Display(Name = "BackTicks.number")]
    Amount = 2
  }
  #endregion

  #region DocumentMode
  /// <summary>
  /// The value 2 has no member. These numbers do not line up with DocumentTypeParentCode:
  /// StoreOpening is 7 here but 8 there, and StoreClosing is 8 here but 6 there.
  /// </summary>
  public enum DocumentMode
  {
    [Display(Name = "BackTicks.none")]
    None = 0,
    [Display(Name = "BackTicks.sale")]
    Sale = 1,
    [Display(Name = "BackTicks.shop")]
    Shop = 3,
    [Display(Name = "BackTicks.document")]
    SaleStore = 4,
    [Display(Name = "BackTicks.anbarIn")]
    StoreIn = 5,
    [Display(Name = "BackTicks.anbarOut")]
    StoreOut = 6,
    [Display(Name = "BackTicks.anbarOpening")]
    StoreOpening = 7,
    [Display(Name = "BackTicks.anbarClosing")]
    StoreClosing = 8,
    [Display(Name = "BackTicks.SaleStoreNoShop")]
    SaleStoreNoShop = 9
  }
  #endregion

  #region DocumentStateType
  /// <summary>
  /// Names, numbers and display strings are the same as in AccDocumentStateCode, so a cast through
  /// int between the two maps each member to its namesake.
  /// </summary>
  public enum DocumentStateType
  {
    [Display(Name = "BackTicks.note")]
    Note = 1,
    [Display(Name = "BackTicks.temp")]
    Temp = 2,
    [Display(Name = "BackTicks.certain")]
    Certain = 3,
    [Display(Name = "BackTicks.final")]
    Final = 4
  }
  #endregion

  #region DocumentTypeParentCode
  /// <summary>
  /// Values are neither contiguous nor declared in order. Enum.GetValues returns them sorted by
  /// value, so a list built from it starts Sale 1, Purchase 2, AddedConflictStore 4, StoreClosing
  /// 6, StoreOpening 8. Gaps such as 3, 5 and 7 have no member.
  /// </summary>
  public enum DocumentTypeParentCode
  {
    [Display(Name = "BackTicks.sale")]
    Sale = 1,
    [Display(Name = "BackTicks.purchase")]
    Purchase = 2,
    [Display(Name = "BackTicks.preInvoice")]
    PreInvoice = 20,
    [Display(Name = "BackTicks.returnSale")]
    ReturnSale = 10,
    [Display(Name = "BackTicks.returnPurchase")]
    ReturnPurchase = 13,
    [Display(Name = "BackTicks.anbarOpening")]
    StoreOpening = 8,
    [Display(Name = "BackTicks.anbarClosing")]
    StoreClosing = 6,
    [Display(Name = "BackTicks.transferOutStore")]
    TransferOutStore = 15,
    [Display(Name = "BackTicks.reducedConflictStore")]
    ReducedConflictStore = 18,
    [Display(Name = "BackTicks.addedConflictStore")]
    AddedConflictStore = 4,
    [Display(Name = "BackTicks.cancel")]
    Cancel = 24,
    [Display(Name = "BackTicks.cancelSale")]
    CancelSale = 26,
    [Display(Name = "BackTicks.cancelPurchase")]
    CancelPurchase = 27,
    [Display(Name = "BackTicks.cancelReturnSale")]
    CancelReturnSale = 28,
    [Display(Name = "BackTicks.cancelReturnPurchase")]
    CancelReturnPurchase = 29
  }
  #endregion

  #region DocumentTypeState
  public enum DocumentTypeState
  {
    [Display(Name = "BackTicks.sale")]
    Sale = 1,
    [Display(Name = "BackTicks.store")]
    Store = 2
  }
  #endregion

  #region HelpType
  /// <summary>
  /// Values start at 80, so default(HelpType), which is 0, is undefined.
  /// </summary>
  public enum HelpType
  {
    [Display(Name = "BackTicks.help")]
    help = 80,
    [Display(Name = "BackTicks.faq")]
    faq = 81,
    [Display(Name = "BackTicks.knowledge")]
    knowledge = 82
  }
  #endregion

  #region InstallmentState
  /// <summary>
  /// All is 0 and so is the default. Settle uses the doneInstallment string and NotSettle uses
  /// notDoneInstallment.
  /// </summary>
  public enum InstallmentState
  {
    [Display(Name = "BackTicks.all")]
    All = 0,
    [Display(Name = "BackTicks.doneInstallment")]
    Settle = 1,
    [Display(Name = "BackTicks.notDoneInstallment")]
    NotSettle = 2,
  }
  #endregion

  #region InterestType
  public enum InterestType
  {
    [Display(Name = "BackTicks.none")]
    None = 0,
    [Display(Name = "BackTicks.monthly")]
    Monthly = 1,
    [Display(Name = "BackTicks.daily")]
    Daily = 2
  }
  #endregion

  #region MarriedState
  public enum MarriedState
  {
    [Display(Name = "BackTicks.single")]
    Single = 1,
    [Display(Name = "BackTicks.married")]
    Married = 2
  }
  #endregion

  #region OperationMode
  /// <summary>
  /// Display strings do not follow member names here: Update carries BackTicks.edit and Delete
  /// carries BackTicks.deleted.
  /// </summary>
  public enum OperationMode
  {
    [Display(Name = "BackTicks.insert")]
    Insert = 1,
    [Display(Name = "BackTicks.edit")]
    Update = 2,
    [Display(Name = "BackTicks.deleted")]
    Delete = 3
  }
  #endregion

  #region PaperType
  /// <summary>
  /// VerticalA4 is 0 and is therefore the default paper; the three label variants take 4 to 6.
  /// </summary>
  public enum PaperType
  {
    [Display(Name = "BackTicks.verticalA4")]
    VerticalA4 = 0,
    [Display(Name = "BackTicks.horizontalA4")]
    HorizontalA4 = 1,
    [Display(Name = "BackTicks.verticalA5")]
    VerticalA5 = 2,
    [Display(Name = "BackTicks.horizontalA5")]
    HorizontalA5 = 3,
    [Display(Name = "BackTicks.label")]
    Label = 4,
    [Display(Name = "BackTicks.label2")]
    Label2 = 5,
    [Display(Name = "BackTicks.label3")]
    Label3 = 6
  }
  #endregion

  #region PaymentPartDurationType
  public enum PaymentPartDurationType
  {
    [Display(Name = "BackTicks.month")]
    Month = 1,
    [Display(Name = "BackTicks.day")]
    Day = 2
  }
  #endregion

  #region PaymentPartRemainType
  public enum PaymentPartRemainType
  {
    [Display(Name = "BackTicks.first")]
    First = 1,
    [Display(Name = "BackTicks.last")]
    Last = 2
  }
  #endregion

  #region PlatformType

  /// <summary>
  /// Only 85, 86 and 141 convert to a named member; every value in between, and the default 0, do
  /// not.
  /// </summary>
  public enum PlatformType
  {
    [Display(Name = "BackTicks.web")]
    web = 85,
    [Display(Name = "BackTicks.windows")]
    windows = 86,
    [Display(Name = "BackTicks.android")]
    android = 141
  }

  #endregion

  #region ProductStateSerial

  /// <summary>
  /// None is 0 and is the default; the other five members run from 1 to 5.
  /// </summary>
  public enum ProductStateSerial
  {
    [Display(Name = "BackTicks.none")]
    None = 0,
    [Display(Name = "BackTicks.serial")]
    Serial = 1,
    [Display(Name = "BackTicks.part")]
    Part = 2,
    [Display(Name = "BackTicks.expireDate")]
    ExpireDate = 3,
    [Display(Name = "BackTicks.trackingDate")]
    TrackingDate = 4,
    [Display(Name = "BackTicks.trackingCode")]
    TrackingCode = 5
  }

  #endregion

  #region ReferenceDocDateType

  /// <summary>
  /// FirstDoc is 0, so an unset value selects FirstDoc.
  /// </summary>
  public enum ReferenceDocDateType
  {
    [Display(Name = "BackTicks.firstDoc")]
    FirstDoc = 0,
    [Display(Name = "BackTicks.lastDoc")]
    LastDoc = 1,
    [Display(Name = "BackTicks.manualDate")]
    ManualDate = 2
  }

  #endregion

  #region ReferenceDocSaveType

  public enum ReferenceDocSaveType
  {
    [Display(Name = "BackTicks.allInOne")]
    AllInOne = 1,
    [Display(Name = "BackTicks.oneInDay")]
    OneInDay = 2,
    [Display(Name = "BackTicks.oneInMonth")]
    OneInMonth = 3
  }

  #endregion

  #region ReportType
  /// <summary>
  /// Values run from 1 to 10 without gaps, and the default 0 is undefined.
  /// </summary>
  public enum ReportType
  {
    [Display(Name = "BackTicks.saleBrowsing")]
    SaleBrowsing = 1,
    [Display(Name = "BackTicks.storeBrowsing")]
    StoreBrowsing = 2,
    [Display(Name = "BackTicks.accBrowsing")]
    AccBrowsing = 3,
    [Display(Name = "BackTicks.stepping")]
    SteppingBrowsing = 4,
    [Display(Name = "BackTicks.steppingTafsil")]
    SteppingBrowsingTafsil = 5,
    [Display(Name = "BackTicks.steppingDocument")]
    SteppingBrowsingDocument = 6,
    [Display(Name = "BackTicks.steppingArticles")]
    SteppingBrowsingArtikles = 7,
    [Display(Name = "BackTicks.saleListDetailed")]
    ListSaleDetails = 8,
    [Display(Name = "BackTicks.storeListDetailed")]
    ListStoreDetails = 9,
    [Display(Name = "BackTicks.printBarcode")]
    PrintBarcode = 10
  }
  #endregion

  #region SalaryFactorType

  public enum SalaryFactorType
  {
    [Display(Name = "BackTicks.rule")]
    Rule = 1,
    [Display(Name = "BackTicks.functional")]
    Functional = 2,
    [Display(Name = "BackTicks.legal")]
    Legal = 3
  }

  #endregion

  #region SaleLevels

  /// <summary>
  /// The value 9 has no member, and Part sits at 10. Compared with StoreLevels, Kala (1), Account
  /// (3) and Account2 (7) match, but SanadType is 0 here and 2 there, and GroupKala is 2 here and 4
  /// there.
  /// </summary>
  public enum SaleLevels
  {
    [Display(Name = "BackTicks.SanadType")]
    SanadType = 0,
    [Display(Name = "BackTicks.Kala")]
    Kala = 1,
    [Display(Name = "BackTicks.GroupKala")]
    GroupKala = 2,
    [Display(Name = "BackTicks.Account")]
    Account = 3,
    [Display(Name = "BackTicks.BazarYab")]
    BazarYab = 4,
    [Display(Name = "BackTicks.Anbar")]
    Anbar = 5,
    [Display(Name = "BackTicks.Year")]
    Year = 6,
    [Display(Name = "BackTicks.Account2")]
    Account2 = 7,
    [Display(Name = "BackTicks.SaleCenter")]
    SaleCenter = 8,
    [Display(Name = "BackTicks.part")]
    Part = 10,
  }

  #endregion

  #region SaleSystem

  /// <summary>
  /// Shared names carry different numbers than in SaleSystemParent: POS is 4 here and 2 there, and
  /// Shop is 2 here and 3 there. So (SaleSystemParent)(int)SaleSystem.Shop yields POS.
  /// </summary>
  public enum SaleSystem
  {
    [Display(Name = "BackTicks.trade")]
    Trade = 1,
    [Display(Name = "BackTicks.shop")]
    Shop = 2,
    [Display(Name = "BackTicks.factor")]
    Factor = 3,
    [Display(Name = "BackTicks.pos")]
    POS = 4
  }

  #endregion

  #region SaleSystemParent

  /// <summary>
  /// There is no Factor member, so SaleSystem.Factor, which is 3, casts to Shop here.
  /// </summary>
  public enum SaleSystemParent
  {
    [Display(Name = "BackTicks.trade")]
    Trade = 1,
    [Display(Name = "BackTicks.pos")]
    POS = 2,
    [Display(Name = "BackTicks.shop")]
    Shop = 3
  }

  #endregion

  #region ShoppingCenterState

  /// <summary>
  /// Declaration order differs from numeric order. SaleBuy is 0 and so is the default, and None is
  /// -1. Enum.GetValues sorts by unsigned value, so it lists SaleBuy, Buy, Sale and then None.
  /// </summary>
  public enum ShoppingCenterState
  {
    [Display(Name = "BackTicks.buy")]
    Buy = 1,
    [Display(Name = "BackTicks.sale")]
    Sale = 2,
    [Display(Name = "BackTicks.saleBuy")]
    SaleBuy = 0,
    [Display(Name = "BackTicks.none")]
    None = -1
  }

  #endregion

  #region StoreLevels

  /// <summary>
  /// The value 8 has no member; ExpireDate jumps to 9.
  /// </summary>
  public enum StoreLevels
  {
    [Display(Name = "BackTicks.anbar")]
    Anbar = 0,
    [Display(Name = "BackTicks.kala")]
    Kala = 1,
    [Display(Name = "BackTicks.SanadType")]
    SanadType = 2,
    [Display(Name = "BackTicks.account")]
    Account = 3,
    [Display(Name = "BackTicks.groupKala")]
    GroupKala = 4,
    [Display(Name = "BackTicks.property")]
    Property = 5,
    [Display(Name = "BackTicks.tracking")]
    Tracking = 6,
    [Display(Name = "BackTicks.account2")]
    Account2 = 7,
    [Display(Name = "BackTicks.expireDate")]
    ExpireDate = 9,
  }

  #endregion

  #region StoreMode

  /// <summary>
  /// In and Out are +1 and -1, so the default 0 is neither.
  /// </summary>
  public enum StoreMode
  {
    [Display(Name = "BackTicks.In")]
    In = 1,
    [Display(Name = "BackTicks.Out")]
    Out = -1
  }

  #endregion

  #region StoreRialBrowsingLevel

  public enum StoreRialBrowsingLevel
  {
    [Display(Name = "BackTicks.product")]
    Product = 0,
    [Display(Name = "BackTicks.anbar")]
    Store = 1,
    [Display(Name = "BackTicks.document")]
    Document = 2
  }

  #endregion

  #region SystemName

  /// <summary>
  /// This is the only enum here without a DisplayAttribute, so a display lookup on its members
  /// finds no attribute, and ToString returns the names with their underscores.
  /// </summary>
  public enum SystemName
  {
    THS_SanadWeb = 1,
    TAn_SanadWeb = 2
  }

  #endregion

  #region TransferType

  /// <summary>
  /// None is -1 and 0 is unnamed, so an unassigned TransferType is not None.
  /// </summary>
  public enum TransferType
  {
    [Display(Name = "BackTicks.none")]
    None = -1,
    [Display(Name = "BackTicks.treasuryToTreasury")]
    TreasuryToTreasury = 1,
    [Display(Name = "BackTicks.treasuryToBank")]
    TreasuryToBank = 2,
    [Display(Name = "BackTicks.bankToBank")]
    BankToBank = 3,
    [Display(Name = "BackTicks.bankToTreasury")]
    BankToTreasury = 4
  }

  #endregion
}
