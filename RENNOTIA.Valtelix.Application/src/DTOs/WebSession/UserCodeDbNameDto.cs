/*
 * Pairs a long user code with an optional database name.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.WebSession;

public class UserCodeDbNameDto
{
    public long UserCode { get; set; }
    public string? DbName { get; set; }
}
