/*
 * Pairs a record code with its calculated tax amount, both as long values.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Salary.WageReceipt;

public class WageReceiptCalculatedTaxParamDto
{
    public long Code { get; set; }
    public long CalculatedTaxAmount { get; set; }
}
