/*
 * Bank leg of a receipt item command: into ToBankAccountCode from a correspondent and subsidiary
 * account, with optional cost center and project codes.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Treasury.Receipt;

public class ReceiptItemBankCommandDto
{
    public long ToBankAccountCode { get; set; }

    public long FromCorrespondentCode { get; set; }

    public long FromSubsidiaryAccountCode { get; set; }

    public long? FromCostCenterAccountCode { get; set; }

    public long? FromProjectAccountCode { get; set; }
}
