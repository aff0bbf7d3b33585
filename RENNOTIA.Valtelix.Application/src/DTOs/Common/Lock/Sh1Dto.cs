namespace RENNOTIA.Valtelix.Application.DTOs.Common.Lock
{
    /// <summary>
    /// A lock header row as read from Sh1; every field is still encoded, and Z is the check value
    /// over them.
    /// </summary>
    public class Sh1Dto : Models.Sh1Model
    {
    }
}
