/*
 * Holds two nullable code sequences: one of article codes and one of bank statement item codes.
 */
namespace RENNOTIA.Valtelix.UI.Models.v2.Accounting.BankStatement;

public sealed class CreateBankDiscrepancyLinkVm
{
	public IEnumerable<long>? ArticleCodes { get; set; }
	public IEnumerable<long>? BankStatementItemCodes { get; set; }
}
