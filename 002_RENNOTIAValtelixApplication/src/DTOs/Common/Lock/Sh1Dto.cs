namespace RENNOTIA.Valtelix.Application.DTOs.Common.Lock
{
    /// <summary>
    /// A lock header row as read from Sh1; every field is still encoded, and Z is the check value
    /// over them.
    /// </summary>
    public class Sh1Dto
    {
        public string Id { get; set; }
        public string A { get; set; }
        public string B { get; set; }
        public string C { get; set; }
        public string D { get; set; }
        public string E { get; set; }
        public string F { get; set; }
        public string G { get; set; }
        public string H { get; set; }
        public string I { get; set; }
        public string J { get; set; }
        public string K { get; set; }
        public string L { get; set; }
        public string M { get; set; }
        public string N { get; set; }
        public string O { get; set; }
        public string Z { get; set; }
    }
}
