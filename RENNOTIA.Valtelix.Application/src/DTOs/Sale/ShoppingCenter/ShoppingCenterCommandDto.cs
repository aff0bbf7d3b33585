/*
 * Carries a shopping center to create or edit, with the codes of its users; the detail account id
 * and code are both optional.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Sale.ShoppingCenter;

public class ShoppingCenterCommandDto
{
    public string Name { get; set; }
    public short Type { get; set; }
    public string? Summary { get; set; }
    public long? DetailAccountId { get; set; }
    public long? DetailAccountCode { get; set; }
    /// <summary>
    /// Non-nullable with no initializer, so it is null until a caller sets it.
    /// </summary>
    public IEnumerable<int> UserCodes { get; set; }
}
