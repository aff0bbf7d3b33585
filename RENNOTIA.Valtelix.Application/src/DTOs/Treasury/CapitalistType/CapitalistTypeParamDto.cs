/*
 * Input for a capitalist type, carrying only its name.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Treasury.CapitalistType;

public class CapitalistTypeParamDto {
    public string Name { get; set; }
}
