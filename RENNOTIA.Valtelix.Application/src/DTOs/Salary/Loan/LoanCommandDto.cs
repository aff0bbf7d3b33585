/*
 * Input for a loan: personnel, amount, start date as text, installment amount, loan type, optional
 * commission, and the installment lines.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Salary.Loan;

public class LoanCommandDto
{
    public long PersonnelCode { get; set; }

    public long LoanAmount { get; set; }

    public string? StartDateLocal { get; set; }
    public long InstallmentAmount { get; set; }
    public int LoanTypeCode { get; set; }

    public long? CommissionAmount { get; set; }

    public IEnumerable<LoanInstallmentCommandDto> Installments { get; set; }
}
