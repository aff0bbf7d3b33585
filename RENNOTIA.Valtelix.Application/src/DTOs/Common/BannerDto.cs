/*
 * Carries one banner: code, subject, body, link, local registration date and a thumbnail image as
 * raw bytes.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Common
{
    public class BannerDto
    {
        public string RegDateLocal { get; set; }
        public string Body { get; set; }
        public long Code { get; set; }
        public string Subject { get; set; }
        public string WebLink { get; set; }
        public byte[] PicThumb { get; set; }
    }
}
