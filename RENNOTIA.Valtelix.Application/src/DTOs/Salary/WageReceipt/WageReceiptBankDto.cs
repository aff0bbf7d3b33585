/*
 * Holds one bank line of a wage receipt: an amount, an account number and a calculated tax amount.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Salary.WageReceipt;

public class WageReceiptBankDto
{
    public long Amount { get; set; }
    public string AccountNumber { get; set; }
    public long CalculatedTaxAmount { get; set; }
}
