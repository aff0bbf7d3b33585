using System.ComponentModel.DataAnnotations.Schema;

namespace RENNOTIA.Valtelix.Domain.Entities.General
{
    /// <summary>
    /// A bulletin shown to users, stored in Ed_Boltan; a null code is a new bulletin whose code the
    /// insert assigns.
    /// </summary>
    [Table("Ed_Boltan")]
    public class Bulletin
    {
        public Bulletin(string name, string body, string fromDateLocal, string fromTime, string toDateLocal,
            string toTime, bool isActive, string? link, byte[]? picThumb, string fileName, bool isModal,
            long? code = null)
        {
            Name = name;
            Body = body;
            FromDateLocal = fromDateLocal;
            FromTime = fromTime;
            ToDateLocal = toDateLocal;
            ToTime = toTime;
            IsActive = isActive;
            Link = link;
            PicThumb = picThumb;
            FileName = fileName;
            IsModal = isModal;
            Code = code ?? 0;
        }

        public long Code { get; set; }
        public string Name { get; set; }
        public string Body { get; set; }
        public string FromDateLocal { get; set; }
        public string FromTime { get; set; }
        public string ToDateLocal { get; set; }
        public string ToTime { get; set; }
        public bool IsActive { get; set; }
        /// <summary>
        /// Stored in WebLink.
        /// </summary>
        public string? Link { get; set; }
        /// <summary>
        /// Stored in IconImage; an empty picture stores NULL.
        /// </summary>
        public byte[]? PicThumb { get; set; }
        /// <summary>
        /// Stored in AttCodes.
        /// </summary>
        public string FileName { get; set; }
        public bool IsModal { get; set; }
    }
}
