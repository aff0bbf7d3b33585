/*
 * Holds an account's code, name, balance-type byte, balance and the index of its document item.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Accounting.Document;

public sealed class SubsiadiaryAccountBalanceDto
{
    public long Code { get; set; }
    public string Name { get; set; } = null!;
    public byte AccountBalanceType { get; set; }
    public decimal Balance { get; set; }
    public long DocumentItemIndex { get; set; }
}
