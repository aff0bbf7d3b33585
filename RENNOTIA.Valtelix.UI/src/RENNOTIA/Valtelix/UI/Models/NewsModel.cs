/*
 * Holds one news item, with its dates and times as separate strings and its picture as raw bytes;
 * NewsParamModel wraps a single NewsModel for requests.
 */
namespace RENNOTIA.Valtelix.UI.Models
{
    public class NewsModel
    {
        public long Code { get; set; }
        public string Name { get; set; }
        public string WebLink { get; set; }
        public string Body { get; set; }
        public string RegDate { get; set; }
        public string FromDateLocal { get; set; }
        public string FromTime { get; set; }
        public string ToDatelocal { get; set; }
        public string ToTime { get; set; }
        public bool Active { get; set; }
        public string AttCodes { get; set; }
        public byte[] Picture { get; set; }
        public string FileImage { get; set; }
    }
    public class NewsParamModel
    {
        public NewsModel News { get; set; }
    }
}
