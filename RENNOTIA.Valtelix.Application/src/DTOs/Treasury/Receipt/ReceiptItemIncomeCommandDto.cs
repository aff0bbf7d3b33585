/*
 * Income leg of a receipt item command. An income type code and a non-nullable
 * ToSubsidiaryAccountCode come with nullable detail, cost center and project codes on each side.
 * The from side has no subsidiary account.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Treasury.Receipt;

public class ReceiptItemIncomeCommandDto
{
    public long IncomeTypeCode { get; set; }
    
    public long? FromDetailAccountCode { get; set; }

    public long? FromCostCenterAccountCode { get; set; }

    public long? FromProjectAccountCode { get; set; }

    public long ToSubsidiaryAccountCode { get; set; }

    public long? ToDetailAccountCode { get; set; }

    public long? ToCostCenterAccountCode { get; set; }

    public long? ToProjectAccountCode { get; set; }
}
