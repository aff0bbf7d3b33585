/*
 * Loan as returned, with personnel and loan type names alongside their codes, plus the remaining
 * amount.
 */
using RENNOTIA.Valtelix.Domain.Entities.Salary;

namespace RENNOTIA.Valtelix.Application.DTOs.Salary.Loan;

public sealed class LoanDto
{
    public long Code { get; set; }

    public long PersonnelCode { get; set; }
    public string PersonnelName { get; set; }

    public long LoanAmount { get; set; }

    public string? StartDateLocal { get; set; }

    public long InstallmentAmount { get; set; }

    public int LoanTypeCode { get; set; }

    public string LoanTypeName { get; set; }

    /// <summary>
    /// This is non-nullable here, unlike the nullable CommissionAmount on LoanCommandDto.
    /// </summary>
    public long CommissionAmount { get; set; }

    public long RemainedAmount { get; set; }
}
