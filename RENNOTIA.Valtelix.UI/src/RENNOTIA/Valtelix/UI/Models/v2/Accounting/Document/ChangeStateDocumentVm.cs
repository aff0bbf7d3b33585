/*
 * Asks for a batch of documents, given by number, to move from one DocumentState to another. Both
 * states travel as enum names in JSON.
 */
using System.Text.Json.Serialization;
using RENNOTIA.Valtelix.Application.Enums.Accounting;

namespace RENNOTIA.Valtelix.UI.Models.v2.Accounting.Document;

public sealed class ChangeStateDocumentVm
{
    public IEnumerable<long>? Numbers { get; set; }

    [JsonConverter(typeof(JsonStringEnumConverter))]
    public DocumentState FromState { get; set; }

    [JsonConverter(typeof(JsonStringEnumConverter))]
    public DocumentState ToState { get; set; }
}
