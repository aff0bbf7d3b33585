/*
 * A sealed attachment listing with its code, file name and size as a long.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.General.Attachment
{
    public sealed class AttachmentDto
    {
        public long Code { get; set; }

        public string FileName { get; set; }

        public long Size { get; set; }
    }
}
