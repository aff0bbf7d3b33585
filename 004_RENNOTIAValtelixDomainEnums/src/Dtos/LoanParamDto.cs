namespace RENNOTIA.Valtelix.Domain.Dtos;

/// <summary>
/// What a loan is built from, mapped from the create and update commands, with its installments.
/// Code is null for a new loan.
/// </summary>
public class LoanParamDto
{
    public long? Code { get; set; }
    public long PersonnelCode { get; set; }
    public long LoanAmount { get; set; }
    public string StartDateLocal { get; set; }
    public long InstallmentAmount { get; set; }
    public int LoanTypeCode { get; set; }
    public long? CommissionAmount { get; set; }
    public IEnumerable<LoanInstallmentParamDto> Installments { get; set; }
}
