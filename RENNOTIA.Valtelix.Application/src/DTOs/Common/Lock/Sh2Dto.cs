namespace RENNOTIA.Valtelix.Application.DTOs.Common.Lock
{
    /// <summary>
    /// A lock item row as read from Sh2; A to F are still encoded, and Z is the check value over
    /// them.
    /// </summary>
    public class Sh2Dto : Models.Sh2Model
    {
    }
}
