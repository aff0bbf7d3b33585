/*
 * Input for creating or editing a store: name, type, optional summary and detail account code,
 * three flags, and an optional list of users as int codes. The JsonConverter attribute makes JSON
 * carry StoreType as the enum's name rather than its number.
 */
using RENNOTIA.Valtelix.Application.Enums;
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace RENNOTIA.Valtelix.Application.DTOs.WareHouse.Store;

public class StoreParamDto
{
    public string Name { get; set; }
    /// <summary>
    /// Must be in list options
    /// </summary>
    [JsonConverter(typeof(JsonStringEnumConverter))]
    public StoreType StoreType { get; set; }
    public string? Summary { get; set; }
    public bool IsAllProductCredit { get; set; }
    public bool IsAllUserCredit { get; set; }
    public bool IsActive { get; set; }
    public long? DetailAccountCode { get; set; }

    public List<int>? Users { get; set; }
}
