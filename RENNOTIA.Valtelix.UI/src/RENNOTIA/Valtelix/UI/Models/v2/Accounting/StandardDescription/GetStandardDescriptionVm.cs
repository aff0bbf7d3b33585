/*
 * Adds an optional subsidiary account code to FilterVm.
 */
namespace RENNOTIA.Valtelix.UI.Models.v2.Accounting.StandardDescription;

public sealed class GetStandardDescriptionVm : FilterVm
{
    public long? SubsidiaryAccountCode { get; set; }
}
