namespace RENNOTIA.Valtelix.Application.DTOs.General.Audience;

/// <summary>
/// Values start at 1, so zero is not a valid mode.
/// </summary>
public enum DataSyncMode
{
    /// <summary>
    /// همگام سازی نانو استور و غیاث
    /// </summary>
    NanoStoreMode = 1,
    
    /// <summary>
    /// همگام سازی ارسال پیامی و غیاث
    /// </summary>
    PostMessageMode = 2
}
