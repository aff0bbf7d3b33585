using System.ComponentModel.DataAnnotations.Schema;
using RENNOTIA.Valtelix.Domain.Enums;

namespace RENNOTIA.Valtelix.Domain.Entities.General
{
    /// <summary>
    /// A file attached to a record of a module, stored in Gn_Attachs under the module's group name
    /// and the record's key.
    /// </summary>
    [Table("Gn_Attachs")]
    public class Attachment
    {
        public Attachment(SystemModule systemName, string key, byte[]? data, string? caption, string? fileName, long code = 0)
        {
            SystemName = systemName;
            Key = key;
            Data = data;
            Caption = caption;
            FileName = fileName;
            Code = code;
            Date = DateTime.Now;
        }

        /// <summary>
        /// Stored in Id.
        /// </summary>
        public long Code { get; set; }
        /// <summary>
        /// The module; the repository turns it into the group name.
        /// </summary>
        public SystemModule SystemName { get; set; }
        /// <summary>
        /// Stored in SanadKey.
        /// </summary>
        public string Key { get; set; }
        /// <summary>
        /// Stored in DateAttach.
        /// </summary>
        public DateTime Date { get; set; }
        public string? Caption { get; set; }
        public string? FileName { get; set; }
        /// <summary>
        /// Stored in AttachData.
        /// </summary>
        public byte[]? Data { get; set; }
    }
}
