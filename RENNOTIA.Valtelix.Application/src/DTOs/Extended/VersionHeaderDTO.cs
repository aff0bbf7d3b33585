/*
 * Carries a version's name and its creation date, stored as text.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Extended;

public class VersionHeaderDto
{
    public string CreateDate { get; set; }
    public string Name { get; set; }
}
