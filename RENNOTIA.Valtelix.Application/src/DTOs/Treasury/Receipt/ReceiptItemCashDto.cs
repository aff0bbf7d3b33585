/*
 * Counterpart of ReceiptItemCashCommandDto that pairs each code with a name string and adds
 * TrackingCode. ReceiptItemDto also has a TrackingCode at item level, and the two are separate
 * fields.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Treasury.Receipt;

public class ReceiptItemCashDto
{
    public long ToCashDeskCode { get; set; }

    public string ToCashDeskName { get; set; }

    public long FromCorrespondentCode { get; set; }

    public string FromCorrespondentName { get; set; }

    public long FromSubsidiaryAccountCode { get; set; }

    public string FromSubsidiaryAccountName { get; set; }

    public long? FromCostCenterAccountCode { get; set; }

    public string FromCostCenterAccountName { get; set; }

    public long? FromProjectAccountCode { get; set; }

    public string FromProjectAccountName { get; set; }

    public string TrackingCode { get; set; }
}
