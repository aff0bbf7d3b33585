/*
 * One installment input line: date as text, a long amount and an optional long code.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Salary.Loan;

public class LoanInstallmentCommandDto
{
    public string DateLocal { get; set; }

    public long Amount { get; set; }

    public long? Code { get; set; }
}
