/*
 * Sealed holder of nullable codes for cash, cheque, bounced cheque and guarantee subsidiary
 * accounts and a detail account group; unset ones stay null.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.General.KeyValue;

public sealed class CashDeskKeyValueDto
{
    public long? CashSubsidiaryAccountCode { get; set; }
    public long? DetailAccountGroupCode { get; set; }
    public long? ChequeSubsidiaryAccountCode { get; set; }
    public long? BouncedChequeSubsidiaryAccountCode { get; set; }
    public long? GuaranteeSubsidiaryAccountCode { get; set; }
}
