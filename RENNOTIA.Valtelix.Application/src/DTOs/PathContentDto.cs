/*
 * Describes one path entry by its name, a file flag and a subdirectory string.
 */
namespace RENNOTIA.Valtelix.Application.DTOs;

public class PathContentDto
{
    public string Name { get; set; }
    public bool File { get; set; }
    public string Subdirectory { get; set; }
}
