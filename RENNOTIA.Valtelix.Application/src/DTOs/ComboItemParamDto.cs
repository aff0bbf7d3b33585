/*
 * Two optional strings: a search text and a selected code.
 */
namespace RENNOTIA.Valtelix.Application.DTOs;

public class ComboItemParamDto
{
    public string? Search { get; set; }
    public string? SelectedCode { get; set; }
}
