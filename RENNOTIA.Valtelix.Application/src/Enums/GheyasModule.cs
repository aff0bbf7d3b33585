namespace RENNOTIA.Valtelix.Application.Enums;

/// <summary>
/// Product modules; the numbers are fixed and have gaps.
/// </summary>
public enum GheyasModule
{
    /// <summary>
    /// حسابداری
    /// </summary>
    Gheyas = 1,
    
    /// <summary>
    /// فروش و پشتیبانی
    /// </summary>
    Melroria = 5,
    
    /// <summary>
    /// فست فود
    /// </summary>
    Meldevik = 6,
    
    /// <summary>
    /// باشگاه مشتریان
    /// </summary>
    CustomerClub = 7
}
