/*
 * Describes one online session: session and unique ids, user, company, database, lock serial,
 * login time, duration text, device name and image folder.
 */
using System;

namespace RENNOTIA.Valtelix.Application.Models
{
    public class OnlineUserModel
    {
        public string   SessionId       { get; set; }
        public string   UniqueId        { get; set; }
        public string   UserName        { get; set; }
        public long     UserCode        { get; set; }
        public string   CompanyName     { get; set; }
        public string   DbName          { get; set; }
        public string   LockSerial      { get; set; }
        /// <summary>
        /// Defaults to local time at construction, not UTC; LoginDateTimeLocal and Duration are
        /// separate strings that are not derived from it.
        /// </summary>
        public DateTime LoginDateTime   { get; set; } = DateTime.Now;
        public string LoginDateTimeLocal { get; set; }
        public string   Duration        { get; set; }
        public string   DeviceName      { get; set; }
        public string   UserImageFolderPath { get; set; }
    }
}
