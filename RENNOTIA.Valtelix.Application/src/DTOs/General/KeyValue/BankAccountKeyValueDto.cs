/*
 * Holds nullable account codes for cash, payable cheques, floating cheques and guarantees, plus a
 * detail account group code; unset codes stay null.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.General.KeyValue;

public class BankAccountKeyValueDto
{
    public long? CashSubsidiaryAccountCode { get; set; }
    public long? PayableChequeSubsidiaryAccountCode { get; set; }
    public long? FloatingChequeSubsidiaryAccountCode { get; set; }
    public long? GuaranteeSubsidiaryAccountCode { get; set; }
    public long? DetailAccountGroupCode { get; set; }
}
