namespace RENNOTIA.Valtelix.Application.DTOs.Common.Lock
{
    /// <summary>
    /// A lock item row as read from Sh2; A to F are still encoded, and Z is the check value over
    /// them.
    /// </summary>
    public class Sh2Dto
    {
        public long Id { get; set; }
        public string A { get; set; }
        public string B { get; set; }
        public string C { get; set; }
        public string D { get; set; }
        public string E { get; set; }
        public string F { get; set; }
        public string Z { get; set; }
    }
}
