/*
 * Combo lookup inputs: search text, selected code, sort and an optional page number.
 * GetItemParamModel has no sort or paging.
 */
namespace RENNOTIA.Valtelix.Application.Models;

public class ComboParamModel
{
    public string Search { get; set; }
    public string SelectedCode { get; set; }
    public string Sort { get; set; }
    public int? PageNo { get; set; }
}
public class GetItemParamModel
{
    public string Search { get; set; }
    public string SelectedCode  { get; set; }
}
