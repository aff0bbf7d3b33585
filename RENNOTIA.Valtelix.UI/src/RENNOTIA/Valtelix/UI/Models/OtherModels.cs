/*
 * Request and response shapes for dictionary import, alarms, dashboard charts, customer opening
 * balances, hub connections and the main index page. Like the other model files, these classes
 * hold data and compute nothing. Alarms come as four record types, which AllAlarmModel gathers
 * into separate nullable lists. Each alarm record carries its own seen and pinned flags and a
 * registration date, stored both as a DateTime and as a string. Customer opening balances nest
 * article lines under a parameter model, and CustomerInitialBalanceArticle reuses those lines with
 * a name added.
 */
using RENNOTIA.Valtelix.Application.DTOs.Translate;
using RENNOTIA.Valtelix.Application.Enums;
namespace RENNOTIA.Valtelix.UI.Models
{
    /// <summary>
    /// Inherits LanguageCode from LanguageCodeParamModel in UserModels.cs, so the dictionary items
    /// and their language code travel in one object.
    /// </summary>
    public class DictionaryParamModel : LanguageCodeParamModel
    {
        public List<DictionaryDto>? DictionaryItems { get; set; }
    }

    /// <summary>
    /// Base64 is a string rather than a byte array, so decoding is left to the consumer. Columns
    /// and Captions are single strings that this class never splits.
    /// </summary>
    public class ImportXmlModel
    {
        public string? Base64 { get; set; }
        public string? Columns { get; set; }
        public string? Captions { get; set; }
    }

    /// <summary>
    /// IsExpiredDate is stored, not computed from EtebarAz and EtebarTa, so it can disagree with
    /// those strings if they are set separately.
    /// </summary>
    public class CloudUser
    {
        public string? LockSerial { get; set; }
        public string? NameTarafH { get; set; }
        public string? EtebarAz { get; set; }
        public string? EtebarTa { get; set; }
        public bool IsExpiredDate { get; set; }
        public string? CompanyName { get; set; }
    }

    public class MobileParamModel
    {
        public string? MobileNo { get; set; }
    }

    public class ReportUserComboValuesModel
    {
        public string? ReportName { get; set; }
        public List<CodeValueModel>? Values { get; set; }
    }

    public class CodeValueModel
    {
        public string? Code { get; set; }
        public string? Value { get; set; }
    }

    public class IdCaptionModel
    {
        public string? Caption { get; set; }
        public string? Id { get; set; }
    }

    public class UserParamModel
    {
        public long Code { get; set; }
        public string? MobileNo { get; set; }
    }

    /// <summary>
    /// Each date is held as a nullable DateTime and as a local string, and the two are set
    /// independently. AlarmCode is a long here but a string in ValtelixMessageAlarmModel.
    /// </summary>
    public class ChequeInAlarmModel
    {
        public DateTime? ReceiveDate { get; set; }
        public DateTime? ChequeDate { get; set; }
        public string? ReceiveDateLocal { get; set; }
        public string? ChequeDateLocal { get; set; }
        public string? ChequeNo { get; set; }
        public string? CustomerName { get; set; }
        public long CustomerCode { get; set; }
        public string? ChequeSummary { get; set; }
        public decimal Amount { get; set; }
        public string? BankName { get; set; }
        public long AlarmCode { get; set; }
        public string? Summary { get; set; }
        public bool IsSeen { get; set; }
        public bool IsPinned { get; set; }
        public long TrsDocumentSerial { get; set; }
        public string? CustomerMobileNo { get; set; }
        public DateTime? RegDate { get; set; }
        public string? RegDateLocal { get; set; }
    }

    /// <summary>
    /// Unlike ChequeInAlarmModel, only ChequeDate and RegDate have DateTime forms here. The issue
    /// date exists only as the string IssueDateLocal.
    /// </summary>
    public class ChequeOutAlarmModel
    {
        public DateTime? ChequeDate { get; set; }
        public string? IssueDateLocal { get; set; }
        public string? ChequeDateLocal { get; set; }
        public string? ChequeNo { get; set; }
        public string? CustomerName { get; set; }
        public long CustomerCode { get; set; }
        public string? ChequeSummary { get; set; }
        public string? ChequeBookName { get; set; }
        public long ChequeBookCode { get; set; }
        public decimal Amount { get; set; }
        public long AlarmCode { get; set; }
        public string? Summary { get; set; }
        public bool IsSeen { get; set; }
        public bool IsPinned { get; set; }
        public long TrsDocumentSerial { get; set; }
        public string? CustomerMobileNo { get; set; }
        public DateTime? RegDate { get; set; }
        public string? RegDateLocal { get; set; }
    }

    public class ProductOrderCountAlarmModel
    {
        public string? ProductId { get; set; }
        public string? ProductName { get; set; }
        public string? UnitName { get; set; }
        public string? StoreName { get; set; }
        public string? StoreCode { get; set; }
        /// <summary>
        /// Both quantities are decimals, so fractional counts are allowed. Nothing here compares
        /// RemainCount against OrderCountAlarm.
        /// </summary>
        public decimal OrderCountAlarm { get; set; }
        public decimal RemainCount { get; set; }
        public long AlarmCode { get; set; }
        public string? Summary { get; set; }
        public bool IsSeen { get; set; }
        public bool IsPinned { get; set; }
        public string? ProductGroupName { get; set; }
        public long ProductGroupCode { get; set; }
        public DateTime? RegDate { get; set; }
        public string? RegDateLocal { get; set; }
        /// <summary>
        /// The same member name appears in ErrorLogModel, RoleModel and LogModel in UserModels.cs.
        /// Here it is a plain long with no logic attached.
        /// </summary>
        public long __RC { get; set; }

    }

    public class ValtelixMessageAlarmModel
    {
        public string? MessageSummary { get; set; }
        public string? MessageKeyValue { get; set; }
        public string? DateLocal { get; set; }
        public string? AlarmCode { get; set; }
        public string? Summary { get; set; }
        public bool IsSeen { get; set; }
        public bool IsPinned { get; set; }
        public DateTime? RegDate { get; set; }
        public string? RegDateLocal { get; set; }
    }

    /// <summary>
    /// Holds only a message and two string dates, with no code, seen or pinned members.
    /// AllAlarmModel has no list for this type.
    /// </summary>
    public class UserAlarmModel
    {
        public string? Message { get; set; }
        public string? FromDateLocal { get; set; }
        public string? ToDateLocal { get; set; }
    }

    /// <summary>
    /// Each list is nullable and starts as null, so a reader must null-check every list and not
    /// only test for empty.
    /// </summary>
    public class AllAlarmModel
    {
        public List<ChequeInAlarmModel>? ChequeInList { get; set; }
        public List<ChequeOutAlarmModel>? ChequeOutList { get; set; }
        public List<ProductOrderCountAlarmModel>? ProductOrderCountList { get; set; }
        public List<ValtelixMessageAlarmModel>? ValtelixMessageList { get; set; }
    }

    /// <summary>
    /// Adds two string dates to the inherited filter members. They are neither parsed nor checked
    /// for order here.
    /// </summary>
    public class AlarmFilterParamModel : FilterParamModel
    {
        public string? FromDate { get; set; }
        public string? ToDate { get; set; }

    }

    public class TranslateData
    {
        public long Code { get; set; }
        public string? Token { get; set; }
        public string? Key { get; set; }
    }

    public class CustomerInitialBalanceArticleParamModel
    {
        public long MoainCode { get; set; }
        /// <summary>
        /// Credit and Debit are separate decimals with no rule linking them, so one article may set
        /// both, either or neither.
        /// </summary>
        public decimal Credit { get; set; }
        public decimal Debit { get; set; }
    }

    public class CustomerInitialBalanceParamModel
    {
        /// <summary>
        /// The element type is the base article class. A CustomerInitialBalanceArticle can be
        /// stored in this list, but its MoainName is not part of the declared element type.
        /// </summary>
        public List<CustomerInitialBalanceArticleParamModel>? Articles { get; set; }
        public long CustomerCode { get; set; }
        public string? DocumentDateLocal { get; set; }
    }

    /// <summary>
    /// Reuses the three article fields and adds MoainName, so any change to the base article
    /// members also changes this shape.
    /// </summary>
    public class CustomerInitialBalanceArticle : CustomerInitialBalanceArticleParamModel
    {
        public string? MoainName { get; set; }
    }

    public class ChartModel
    {
        public string? MonthName { get; set; }
        public decimal Income { get; set; }
        public decimal Cost { get; set; }
    }

    public class HallUsageModel
    {
        public string? HallName { get; set; }
        public decimal Capacity { get; set; }
        public decimal Reserved { get; set; }
    }

    public class ResSaleChartModel
    {
        public string? Code { get; set; }
        public string? Name { get; set; }
        public decimal Value { get; set; }
    }

    /// <summary>
    /// Year and DayNo are ints while Month and Day are strings, so calendar parts arrive in mixed
    /// forms. IsAmount is a plain flag.
    /// </summary>
    public class ResHourlySaleChartFilterModel
    {
        public int Year { get; set; }
        public string? Month { get; set; }
        public string? Day { get; set; }
        public int DayNo { get; set; }
        public bool IsAmount { get; set; }
    }

    /// <summary>
    /// Durations arrive as preformatted strings, while percentages and order counts are decimals,
    /// so this class does no time arithmetic.
    /// </summary>
    public class ResOrderStatsModel
    {
        public string? Duration { get; set; }
        public string? DurationYesterday { get; set; }
        public decimal DurationPercentage { get; set; }
        public string? TransferDuration { get; set; }
        public string? TransferDurationYesterday { get; set; }
        public decimal TransferDurationPercentage { get; set; }
        public decimal NoUpdatedOrdersCount { get; set; }
        public decimal NoTransferOrdersCount { get; set; }
    }

    /// <summary>
    /// Four independent totals. Nothing here checks how the Nz variants relate to the other two.
    /// </summary>
    public class PayableAmountModel
    {
        public decimal SumDue { get; set; }
        public decimal SumNotDue { get; set; }
        public decimal SumDueNz { get; set; }
        public decimal SumNotDueNz { get; set; }
    }

    public class PayReciveableModel
    {
        public long Code { get; set; }
        public long TfCode { get; set; }
        public string? Name { get; set; }
        public decimal Mablagh { get; set; }
        public decimal Mandeh { get; set; }
        public string? ChkNo { get; set; }
        public string? NameBank { get; set; }
        public string? DateSarResid { get; set; }
        public int State { get; set; }
    }

    /// <summary>
    /// A new instance has day -1, chartType 1 and foodType 0, so an unsent day can be told apart
    /// from day 0. month has no initializer and reads as 0.
    /// </summary>
    public class LastSaleInfoInputModel
    {
        public int day { get; set; } = -1;
        public int month { get; set; }
        public string? MaxType { get; set; }
        public int chartType { get; set; } = 1;
        public int foodType { get; set; } = 0;
    }

    public class LastSaleInfoModel
    {
        public string? Name { get; set; }
        public decimal SumPrice { get; set; }
        public decimal QtyOut { get; set; }
        public decimal PureProfit { get; set; }
        public int MaxProfitRate { get; set; }
        public int MinProfitRate { get; set; }
        public int MaxSaleRate { get; set; }
        public int MinSaleRate { get; set; }
    }

    public class InstalmentModel
    {
        public string? TrackingDateLocal { get; set; }
        public string? CustomerName { get; set; }
        public decimal RemainAmount { get; set; }
    }

    public class CashFlowRemainModel
    {
        public string? TrackingDate { get; set; }
        public string? Name { get; set; }
        public decimal Mandeh { get; set; }
        public int State { get; set; }
    }

    public class ButtonAccessModel
    {
        public string? FormName { get; set; }
        public string? ButtonId { get; set; }
    }

    public class UserCodeDbNameModel
    {
        public long UserCode { get; set; }
        public string? DbName { get; set; }
    }

    public class SaveEshopSettingParamModel
    {
        public string? Name { get; set; }
        /// <summary>
        /// Despite the unusual spacing, this still declares a nullable string like its neighbours.
        /// </summary>
        public string ?DocumentType { get; set; }
        public bool IsNewCorrespondent { get; set; }
        public bool IsActive { get; set; }
        public string? ActivityName { get; set; }
    }

    public class UserPassParamModel
    {
        public string? Username { get; set; }
        public string? Password { get; set; }
    }

    /// <summary>
    /// This class and WalletTransferHubParamModel share ConnectionId and Param and differ only in
    /// Key versus TrackingCode. They are separate types, not a base and derived pair.
    /// </summary>
    public class PortalLoginHubParamModel
    {
        public string? Key { get; set; }
        public string? ConnectionId { get; set; }
        public string? Param { get; set; }
    }

    public class WalletTransferHubParamModel
    {
        public string? TrackingCode { get; set; }
        public string? ConnectionId { get; set; }
        public string? Param { get; set; }
    }

    /// <summary>
    /// Menus starts as an empty list, while Menu is a separate string, so the two can be filled
    /// independently. ExpireDayCount and ExpireDate are both strings and are not computed from each
    /// other.
    /// </summary>
    public class IndexModel
    {
        public string? LastVersionName { get; set; }
        public ValtelixModule Module { get; set; }
        public string? Menu { get; set; }
        public List<MenuModel> Menus { get; set; } = new List<MenuModel>();
        public string? ExpireDayCount { get; set; }
        public string? ExpireDate { get; set; }
        public string? CompanyName { get; set; }
        public string? ShortCuts { get; set; }
        public string? CompanyImage64 { get; set; }
        public int OnlineUserCount { get; set; }
        public int LastDocumentCount { get; set; }
    }

    public class InviteToCloudModel
    {
        public string? CompanyMobile { get; set; }
        public string? CompanyName { get; set; }
        public string? PassWord { get; set; }
        public string? UserMobile { get; set; }
        /// <summary>
        /// Starts as true, so a new instance reports true until a caller clears it.
        /// </summary>
        public bool IsSignIn { get; set; } = true;
        public string? TypeName { get; set; }
        public string? Message { get; set; }
    }



}
