/*
 * Wraps a nullable sequence of long codes in a single property.
 */
namespace RENNOTIA.Valtelix.UI.Models.v2.Accounting.BankStatement;

public sealed class BankStatementItemCodes
{
	public IEnumerable<long>? Codes { get; set; }
}
