/*
 * Returns a shopping center with its detail account and account group flattened into code, name
 * and id fields, plus its type as a number and a name.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Sale.ShoppingCenter;

public sealed class ShoppingCenterDto
{
    public short Code { get; set; }
    public string Name { get; set; }
    public string Summary { get; set; }
    public long DetailAccountCode { get; set; }
    public string DetailAccountName { get; set; }
    public string DetailAccountId { get; set; }
    public long DetailAccountGroupCode { get; set; }
    public string DetailAccountGroupName { get; set; }
    public short Type { get; set; }
    public string TypeName { get; set; }
}
