/*
 * Input for a shopping center: name, type, summary, detail account and assigned user codes.
 * DetailAccountId is a long? here but a string? in ShoppingCenterDto.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Sale.ShoppingCenter;

public class ShoppingCenterCommandDto
{
    public string Name { get; set; } = null!;
    public short Type { get; set; }
    public string? Summary { get; set; }
    public long? DetailAccountId { get; set; }
    public long? DetailAccountCode { get; set; }
    public IEnumerable<int>? UserCodes { get; set; }
}
