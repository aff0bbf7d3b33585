/*
 * Holds debit and credit turnover totals and debit and credit balance totals as decimal amounts.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Accounting.Account;

public sealed class AccountTurnoverActionDto
{
    public decimal DebitTurnover { get; set; }
    public decimal CreditTurnover { get; set; }
    public decimal DebitBalance { get; set; }
    public decimal CreditBalance { get; set; }
}
