/*
 * Wraps a nullable sequence of link codes in a single property.
 */
namespace RENNOTIA.Valtelix.UI.Models.v2.Accounting.BankStatement;

public sealed class DeleteBankDiscrepancyLinkVm
{
	public IEnumerable<long>? LinkCodes { get; set; }
}
