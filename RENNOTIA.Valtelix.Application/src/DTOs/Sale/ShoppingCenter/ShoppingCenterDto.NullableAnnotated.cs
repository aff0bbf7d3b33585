/*
 * Sealed read model of a shopping center: code, name, summary, type with its name, and detail
 * account and group codes with their names. Because it is sealed, extra fields mean changing this
 * class.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Sale.ShoppingCenter;

public sealed class ShoppingCenterDto
{
    public short Code { get; set; }
    public string Name { get; set; } = null!;
    public string? Summary { get; set; }
    public long DetailAccountCode { get; set; }
    public string? DetailAccountName { get; set; }
    public string? DetailAccountId { get; set; }
    public long DetailAccountGroupCode { get; set; }
    public string? DetailAccountGroupName { get; set; }
    public short Type { get; set; }
    public string? TypeName { get; set; }
}
