namespace RENNOTIA.Valtelix.Application.Models
{
    /// <summary>
    /// State of a logged call, stored as a byte in CallHistory.Status. The device's values are
    /// kept as they come; no state is named by the code that reads them.
    /// </summary>
    public enum CallStatus : byte
    {
    }
}
