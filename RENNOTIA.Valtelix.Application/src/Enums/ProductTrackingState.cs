using System.Text.Json.Serialization;

namespace RENNOTIA.Valtelix.Application.Enums;

/// <summary>
/// Serialized to JSON by name, so renaming a member changes the wire format.
/// </summary>
[JsonConverter(typeof(JsonStringEnumConverter))]
public enum ProductTrackingState
{
    /// <summary>
    /// خالی (بدون محاسبه)
    /// </summary>
    None = 0,

    /// <summary>
    /// سریالی
    /// </summary>
    Serial = 1,

    /// <summary>
    /// جزوه ای
    /// </summary>
    Part = 2,

    /// <summary>
    /// با تاریخ مصرف
    /// </summary>
    ExpireDate = 3,
}
