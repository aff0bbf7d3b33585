/*
 * Holds a logged-in session's state: user, company, branch, fiscal year, base currency, count
 * limits, module flags and account code lengths. Some members are computed on every read rather
 * than stored. LastLogDate reads a static value, and the current year's from and to dates format
 * StartSalMali and EndSalMali. IsLeftToRight follows Language, and RemainedExpireDays counts the
 * days to ExpireDate.
 */
using System;
using System.Collections.Generic;
using Utils;

namespace RENNOTIA.Valtelix.Application.Models
{
    public class LoginInfoModel
    {
        /// <summary>
        /// Reads StaticManager.LastLogDate on every access, so all instances show the same value
        /// and it cannot be set per session.
        /// </summary>
        public string LastLogDate { get => Utils.StaticManager.LastLogDate; }
        public DateTime? LastUpdate     { get; set; }
        public string     SessionId     { get; set; }
        
        public long   BaseCurrencyCode         { get; set; }
        public string BaseCurrencyName         { get; set; }
        public int    BaseCurrencyDecimalCount { get; set; }
        public long   CurrentYear              { get; set; }
        public string CurrentYearName          { get; set; }
        public string CurrentYearFromDate
        {
            get
            {
                // Null when StartSalMali is null; otherwise the date formatted by GetSystemDate.
                // The empty setter discards any assigned value, so the result always follows
                // StartSalMali.
                return StartSalMali?.GetSystemDate();
            }
            set { }
        }
        public string CurrentYearToDate
        {
            get
            {
                // Works the same way from EndSalMali; assignments are discarded.
                return EndSalMali?.GetSystemDate();
            }
            set { }
        }
        public DateTime? StartSalMali         { get; set; }
        public DateTime? EndSalMali           { get; set; }
        public string LockSerial              { get; set; }
        public int    UserCode                { get; set; }
        public string UserName                { get; set; }
        public string EmailAddress            { get; set; }
        public string MobileNo           { get; set; }
        public bool   IsAdminUser             { get; set; }
        public long?  CorrespondenceCode        { get; set; }
        public string CompanyName             { get; set; }
        public long?  BranchCode              { get; set; }
        public string BranchName              { get; set; }
        /// <summary>
        /// Starts as an empty DeviceDetailsModel, so it is not null unless reassigned.
        /// </summary>
        public DeviceDetailsModel RegistrationSystem { get; set; } = new ();
        public long?  WebUserId                 { get; set; }
        public string ProductImageFolderPath    { get; set; }
        public string UserImageFolderPath       { get; set; }
        public string PersonImageFolderPath     { get; set; }
        public string UserSignFolderPath        { get; set; }
        public bool   HasCurrencySystem       { get; set; }
        public bool   HasSerialState          { get; set; }
        public bool   ForceChangePass         { get; set; }
        public bool   AccessCashDesk          { get; set; }
        public bool   AccessStore            { get; set; }
        public string Language               { get; set; }
        /// <summary>
        /// True for every language other than fa and ar, including a null Language.
        /// </summary>
        public bool IsLeftToRight { get => Language != "fa" && Language != "ar"; }
        public long OnlineUser               { get; set; }
        public string ExpireDateLocal             { get; set; }
        public DateTime? ExpireDate             { get; set; }
        public bool IsExpiredDate         { get; set; }
        /// <summary>
        /// Counts whole days from today's date to ExpireDate's date, with time of day ignored. An
        /// ExpireDate three days ahead gives 3 and yesterday gives -1. A missing ExpireDate also
        /// gives -1, so -1 alone does not tell those two cases apart.
        /// </summary>
        public int RemainedExpireDays         { get => ExpireDate.HasValue == false ? -1 : Math.Round((ExpireDate.Value.Date - DateTime.Now.Date).TotalDays, 0).ToInt(-1); }
        public string UserDateTime            { get; set; }
        public DateTimeType DateTimeType         { get; set; }
        public string UserTimeZone            { get; set; }
        /// <summary>
        /// Modules and MultiSerial both start as empty lists.
        /// </summary>
        public List<CodeNameModel> Modules               { get; set; } = new ();
        public DateTime? LastRqTime             { get; set; }
        public string ErrorMessage             { get; set; }
        public long DefualtCustomerCode { get; set; }

        public List<LoginMultiSerial> MultiSerial { get; set; } = new();

        public bool LoginByToken { get; set; }
        public Application.Enums.LockSerialType? LockSerialType { get; set; }
        /// <summary>
        /// UserCountLimit and DocCountLimit start at 0, and the five Hs to Dp limits start at
        /// 999999999, unless assigned.
        /// </summary>
        public int UserCountLimit { get; set; } = 0;
        public long DocCountLimit { get; set; } = 0;
        public long HsCountLimit { get; set; } = 999999999;
        public long KhCountLimit { get; set; } = 999999999;
        public long HgCountLimit { get; set; } = 999999999;
        public long AnCountLimit { get; set; } = 999999999;
        public long DpCountLimit { get; set; } = 999999999;
        public bool HasSale { get; set; }
        public bool HasAccounting { get; set; }
        public bool HasTreasury { get; set; }
        public bool IsPersianNumber { get; set; }
        public bool IsConnectiveUser { get; set; }
        public bool HasConnectiveUser { get; set; }
        /// <summary>
        /// Five account code lengths, each stored as a short.
        /// </summary>
        public short GroupAccountLength { get; set; }
        public short LedgerAccountLength { get; set; }
        public short SubsidiaryAccountLength { get; set; }
        public short DetailAccountGroupLength { get; set; }
        public short DetailAccountLength { get; set; }
        public Application.Enums.ValtelixModule ActiveModule { get; set; }
    }
}
