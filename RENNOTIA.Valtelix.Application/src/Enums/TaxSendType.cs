namespace RENNOTIA.Valtelix.Application.Enums;

/// <summary>
/// The value selects the submission route used by the tax payers service.
/// </summary>
public enum TaxSendType
{
    /// <summary>
    /// ارسال مستقیم
    /// </summary>
    Direct = 1,

    /// <summary>
    /// تکنال
    /// </summary>
    Keysan = 2,

    /// <summary>
    /// تاکسا
    /// </summary>
    Taxa = 3
}
