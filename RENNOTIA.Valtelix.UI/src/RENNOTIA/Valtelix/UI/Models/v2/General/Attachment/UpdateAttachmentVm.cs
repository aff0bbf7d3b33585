/*
 * Adds a deletion flag and an optional existing attachment code to the create fields.
 */
namespace RENNOTIA.Valtelix.UI.Models.v2.General.Attachment;

public sealed class UpdateAttachmentVm
{
    public byte[]? Data { get; set; }

    public string? FileName { get; set; }

    public bool IsDeleted { get; set; }

    public long? Code { get; set; }
}
