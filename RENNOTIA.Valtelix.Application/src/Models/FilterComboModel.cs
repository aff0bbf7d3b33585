/*
 * Adds combo search text and a selected code to FilterModel's filter, sort and paging.
 */
namespace RENNOTIA.Valtelix.Application.Models;

public class FilterComboModel: FilterModel
{
    public string Search { get; set; }
    public string SelectedCode { get; set; }
}
