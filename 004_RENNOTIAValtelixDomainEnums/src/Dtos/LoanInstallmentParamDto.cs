namespace RENNOTIA.Valtelix.Domain.Dtos;

/// <summary>
/// One installment of a loan: its date (local calendar) and amount. Code is null for a new one.
/// </summary>
public class LoanInstallmentParamDto
{
    public string DateLocal { get; set; }
    public long Amount { get; set; }
    public long? Code { get; set; }
}
