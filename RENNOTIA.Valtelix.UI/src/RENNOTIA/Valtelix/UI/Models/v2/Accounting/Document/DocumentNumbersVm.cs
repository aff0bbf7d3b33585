/*
 * Wraps a nullable list of document numbers in a class that can be inherited.
 */
namespace RENNOTIA.Valtelix.UI.Models.v2.Accounting.Document;

public class DocumentNumbersVm
{
    public IEnumerable<long>? Numbers { get; set; }
}
