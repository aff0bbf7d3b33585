/*
 * An attachment change request: the file bytes and name, a deletion flag and an optional Code.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.General.Attachment
{
    public class AttachmentCommandDto
    {
        public byte[] Data { get; set; }

        public string FileName { get; set; }

        public bool IsDeleted { get; set; }

        public long? Code { get; set; }
    }
}
