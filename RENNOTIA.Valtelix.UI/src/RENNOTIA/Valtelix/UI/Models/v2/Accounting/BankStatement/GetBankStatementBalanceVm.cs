/*
 * Holds one statement code and an end date kept as a string.
 */
namespace RENNOTIA.Valtelix.UI.Models.v2.Accounting.BankStatement;

public sealed class GetBankStatementBalanceVm
{
    public string? ToDateLocal { get; set; }
    public long Code { get; set; }
}
