/*
 * Adds a mobile-number flag and a search text to FilterVm.
 */
namespace RENNOTIA.Valtelix.UI.Models.v2.General.Correspondent;

public class GetCorrespondentListVm : FilterVm
{
    public bool? HasMobileNo { get; set; }

    public string? SelectionCriteria { get; set; }
}
