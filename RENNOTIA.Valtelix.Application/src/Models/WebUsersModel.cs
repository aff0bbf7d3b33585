/*
 * Carries the full stored record of one web user as settable properties, with no behavior of its
 * own.
 */
namespace RENNOTIA.Valtelix.Application.Models
{
    public class WebUsersModel
    {
        public long UserCode { get; set; }
        /// <summary>
        /// ParentCode, CodeTarafH, MoainNo, TafsilNo, CodeShahr, Coin and CountryCode are
        /// non-nullable longs, so an unset value reads as 0, not as missing.
        /// </summary>
        public long ParentCode { get; set; }
        public string? UserName { get; set; }
        public string? FName { get; set; }
        public string? Address { get; set; }
        public string? CodeRahgiri { get; set; }
        public long CodeTarafH { get; set; }
        public string? Date_userDontNeedNews { get; set; }
        public string? Email { get; set; }
        /// <summary>
        /// ExpireDate, Reg_Date and BirthDate are strings, so nothing here parses or compares them
        /// as dates.
        /// </summary>
        public string? ExpireDate { get; set; }
        public bool ISReg { get; set; }
        public bool ISUserNeedNews { get; set; }
        public bool IsAdminUser { get; set; }
        public string? MobileNo { get; set; }
        public string? FullName { get; set; }
        public string? OrgField { get; set; }
        public string? PassNo { get; set; }
        public string? PassWord { get; set; }
        public string? Reg_Date { get; set; }
        public bool SendMessageable { get; set; }
        public string? SqlPassword { get; set; }
        public string? SqlUserName { get; set; }
        public byte State { get; set; }
        public string? TelNo { get; set; }
        public string? Tozihat { get; set; }
        public string? WebSite { get; set; }
        public string? UrlAbout { get; set; }
        public string? DbName { get; set; }
        public string? ServerAddress { get; set; }
        public long MoainNo { get; set; }
        public long TafsilNo { get; set; }
        public int WhatKindOfNewsTypeINeed { get; set; }   
        /// <summary>
        /// issend is a byte rather than a bool, so it can carry more than two states.
        /// </summary>
        public byte issend { get; set; }
        public string? BirthDate { get; set; }
        public string? TmpId { get; set; }
        /// <summary>
        /// Picture is nullable, so a user without an image is null rather than an empty array.
        /// </summary>
        public byte[]? Picture { get; set; }
        public string? LockSerial { get; set; }
        public string? CodeGeo { get; set; }
        public long CodeShahr { get; set; }
        public long Coin { get; set; }     
        public bool GiveCoinToParentCode { get; set; }
        public string? SavePlace { get; set; }
        public long CountryCode { get; set; } 
    }
}
