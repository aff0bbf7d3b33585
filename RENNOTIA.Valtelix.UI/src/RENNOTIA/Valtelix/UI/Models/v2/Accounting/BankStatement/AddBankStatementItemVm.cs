/*
 * Holds a nullable set of item rows together with one statement code and a start date kept as a
 * string.
 */
namespace RENNOTIA.Valtelix.UI.Models.v2.Accounting.BankStatement;

public class AddBankStatementItemVm
{
	public IEnumerable<BankStatementItemVm>? Items { get; set; }
	public long BankStatementCode { get; set; }
	public string? StartDateLocal { get; set; }
}
