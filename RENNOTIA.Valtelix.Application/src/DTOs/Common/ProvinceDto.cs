/*
 * Names one province by its integer code.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Common;

public class ProvinceDto
{
    public int Code { get; set; }

    public string Name { get; set; } = null!;
}
