/*
 * Plain data holder for an account's code, name, optional id, current balance and optional credit
 * and debit limits.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Accounting.Document;

public sealed class DetailAccountCreditDto
{
    public long Code { get; set; }
    public string Name { get; set; } = null!;
    public string? Id { get; set; }
    public decimal Balance { get; set; }
    public decimal? MaxCredit { get; set; }
    public decimal? MaxDebit { get; set; }
}
