/*
 * Describes a detail account group with its code, names, level, child count and a string Id
 * separate from the numeric Code.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Accounting.DetailAccountGroup;

public class DetailAccountGroupDto
{
    public long Code { get; set; }
    public string Name { get; set; }
    public string LatinName { get; set; }
    public int Level { get; set; }
    public int ChildCount { get; set; }
    public string Id { get; set; }
}
