/*
 * Holds one statement row with an optional code, an index, a date string, three amounts and three
 * text fields.
 */
namespace RENNOTIA.Valtelix.UI.Models.v2.Accounting.BankStatement;

public sealed class BankStatementItemVm
{
	public long? Code { get; set; }
	public long Index { get; set; }
	public string? TrackingDateLocal { get; set; }
	/// <summary>
	/// Credit and Debit are nullable, while Balance is not and reads as 0 when unset.
	/// </summary>
	public decimal? Credit { get; set; }
	public decimal? Debit { get; set; }
	public decimal Balance { get; set; }
	public string? Summary { get; set; }
	public string? TrackingCode { get; set; }
	public string? Description { get; set; }
}
