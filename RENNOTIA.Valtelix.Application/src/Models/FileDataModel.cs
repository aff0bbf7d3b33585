namespace RENNOTIA.Valtelix.Application.Models;

/// <summary>
/// File content to be written to disk, sent as text.
/// </summary>
public class FileDataModel
{
    public string FileName { get; set; }
    /// <summary>
    /// حتما باید با فرمت کدگذاری محتوای فایل به صورت بیس 64 ارسال کردد, و بدون عنوان فرمت مثل "iVBORw0KGgo=" در غیر این صورت فایل ساخته نخواهد شد
    /// </summary>
    public string FileData { get; set; }
}
