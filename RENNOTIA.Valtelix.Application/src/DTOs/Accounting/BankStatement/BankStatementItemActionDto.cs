/*
 * Holds the debit and credit amounts of a bank statement item.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Accounting.BankStatement;

public class BankStatementItemActionDto
{
    public decimal Debit { get; set; }
    public decimal Credit { get; set; }
}
