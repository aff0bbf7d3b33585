/*
 * Default is 1 and Waiter is 2; no member has the value 0.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.General.Audience;

public enum ModifyModeData
{
    /// <summary>
    /// Default
    /// </summary>
    Default = 1,
    Waiter = 2
}
