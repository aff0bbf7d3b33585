namespace RENNOTIA.Valtelix.UI.Models;

/// <summary>
/// A file sent to the API: its bytes (base64 in JSON).
/// </summary>
public class FileParamModel
{
    public byte[] File { get; set; }
}
