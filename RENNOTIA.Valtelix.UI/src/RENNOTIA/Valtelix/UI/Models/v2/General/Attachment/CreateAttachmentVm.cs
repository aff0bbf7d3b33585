/*
 * Carries raw file bytes and a file name, both optional.
 */
namespace RENNOTIA.Valtelix.UI.Models.v2.General.Attachment;

public sealed class CreateAttachmentVm
{
    public byte[]? Data { get; set; }

    public string? FileName { get; set; }
}
