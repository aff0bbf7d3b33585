/*
 * Pairs an optional subsidiary account code with a summary text.
 */
namespace RENNOTIA.Valtelix.UI.Models.v2.Accounting.StandardDescription;

public sealed class CreateStandardDescriptionVm
{
    public long? SubsidiaryAccountCode { get; set; }

    public string? Summary { get; set; }
}
