/*
 * Adds a page number, which defaults to -1, and optional sort text to the search parameters.
 */
namespace RENNOTIA.Valtelix.Application.DTOs;

public class PagingComboItemParamDto : ComboItemParamDto
{
    public int? PageNo { get; set; } = -1;
    public string? Sort { get; set; }
}
