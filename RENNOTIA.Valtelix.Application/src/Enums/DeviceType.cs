namespace RENNOTIA.Valtelix.Application.Enums;

/// <summary>
/// Client device type; None is zero for unset.
/// </summary>
public enum DeviceType
{
    None = 0,
    Web = 1,
    Mobile = 2,
    
    /// <summary>
    /// اتصال به پروژه API برنامه
    /// </summary>
    Api = 3
}
