namespace RENNOTIA.Valtelix.Application.Enums.General.Bulletin;

/// <summary>
/// All is zero and is the default.
/// </summary>
public enum BulletinValidationState
{
    All = 0,
    
    Active = 1,

    /// <summary>
    /// Another name for Active, used by the bulletin repository: active and valid today.
    /// </summary>
    Valid = Active
}
