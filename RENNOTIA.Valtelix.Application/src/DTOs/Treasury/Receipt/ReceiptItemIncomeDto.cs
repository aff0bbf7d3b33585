/*
 * Counterpart of ReceiptItemIncomeCommandDto that follows each code with a name string,
 * IncomeTypeName included. Like the command form, it has no from-side subsidiary account. Only
 * IncomeTypeCode and ToSubsidiaryAccountCode are non-nullable, so an unset value of either reads
 * as zero rather than null.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Treasury.Receipt;

public class ReceiptItemIncomeDto
{
    public long IncomeTypeCode { get; set; }

    public string IncomeTypeName { get; set; }

    public long? FromDetailAccountCode { get; set; }

    public string FromDetailAccountName { get; set; }

    public long? FromCostCenterAccountCode { get; set; }

    public string FromCostCenterAccountName { get; set; }

    public long? FromProjectAccountCode { get; set; }

    public string FromProjectAccountName { get; set; }

    public long ToSubsidiaryAccountCode { get; set; }

    public string ToSubsidiaryAccountName { get; set; }

    public long? ToDetailAccountCode { get; set; }

    public string ToDetailAccountName { get; set; }

    public long? ToCostCenterAccountCode { get; set; }

    public string ToCostCenterAccountName { get; set; }

    public long? ToProjectAccountCode { get; set; }

    public string ToProjectAccountName { get; set; }
}
