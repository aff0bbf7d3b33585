/*
 * Holds a memory id, a private key string and a TaxSendType that JSON reads and writes by name.
 */
using RENNOTIA.Valtelix.Application.Enums;
using System.Text.Json.Serialization;

namespace RENNOTIA.Valtelix.UI.Models.v2.Sale.TaxPayers;

public class TaxPayersVm
{
    public string? MemoryId { get; set; }

    public string? PrivateKey { get; set; }

    [JsonConverter(typeof(JsonStringEnumConverter))]
    public TaxSendType SendType { get; set; }
}
