/*
 * Groups four nullable account codes as opening and end pairs for subsidiary and detail accounts;
 * any code left unset stays null.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.General.KeyValue;

public class AccountingDefaultAccountKeyValueDto
{
    public long? OpeningSubsidiaryAccountCode { get; set; }
    public long? EndSubsidiaryAccountCode { get; set; }
    public long? OpeningDetailAccountCode { get; set; }
    public long? EndDetailAccountCode { get; set; }
}
