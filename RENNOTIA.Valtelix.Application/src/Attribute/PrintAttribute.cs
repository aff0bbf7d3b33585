/*
 * Holds JSON text and turns it into a list of print models; GetModels deserializes again on each
 * call, so a change to SerializedData shows up on the next call.
 */
using RENNOTIA.Valtelix.Application.Models;
using System.Text.Json;

namespace RENNOTIA.Valtelix.Application.Attribute;

public sealed class PrintAttribute : System.Attribute
{
    public string SerializedData { get; set; }
    public PrintAttribute(string serializedData)
    {
        SerializedData = serializedData;
    }

    public List<PrintAttrModel> GetModels()
    {
        return JsonSerializer.Deserialize<List<PrintAttrModel>>(SerializedData);
    }
}
