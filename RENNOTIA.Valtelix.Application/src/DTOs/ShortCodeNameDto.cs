/*
 * Code-and-name pair whose code is a 16-bit short.
 */
namespace RENNOTIA.Valtelix.Application.DTOs;

public class ShortCodeNameDto
{
    public short Code { get; set; }
    public string Name { get; set; }
}
