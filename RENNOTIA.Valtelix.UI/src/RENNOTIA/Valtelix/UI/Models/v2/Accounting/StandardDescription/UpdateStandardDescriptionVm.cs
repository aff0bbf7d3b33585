/*
 * Has the same fields as CreateStandardDescriptionVm plus a non-nullable Code, which is 0 unless
 * set.
 */
namespace RENNOTIA.Valtelix.UI.Models.v2.Accounting.StandardDescription;

public sealed class UpdateStandardDescriptionVm
{
    public long? SubsidiaryAccountCode { get; set; }

    public string? Summary { get; set; }

    public long Code { get; set; }
}
