/*
 * Bundles one loan with its installment rows.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Salary.Loan;

public sealed class LoanDetailDto
{
    public LoanDto Loan { get; set; }

    public IEnumerable<LoanInstallmentDto> Installments { get; set; }
}
