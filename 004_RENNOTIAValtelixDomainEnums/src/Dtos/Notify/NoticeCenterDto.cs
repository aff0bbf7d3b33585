namespace RENNOTIA.Valtelix.Domain.Dtos.Notify
{
    /// <summary>
    /// A notice row of ValtelixPlusExtDbApp..Snc_NoticeCenter. CodeNotice is the module's notice
    /// code; ExpireDate is kept as text, and an empty or null one never expires.
    /// </summary>
    public class NoticeCenterDto
    {
        public long Code { get; set; }
        public long CodeNotice { get; set; }
        public string? LockSerial { get; set; }
        public string? ExpireDate { get; set; }
    }
}
