/*
 * Dashboard figures: BankRemained and CashRemained, ThisMonthSale with LastMonthSalePercent, and
 * the last bank and cash values. Each of those last values has a nullable date and a local-text
 * form of that date.
 */
namespace RENNOTIA.Valtelix.UI.Models;
public class DashBoardDataModel
{
    public decimal BankRemained { get; set; }
    public decimal CashRemained { get; set; }
    public decimal ThisMonthSale { get; set; }
    public decimal LastMonthSalePercent { get; set; }
    public decimal LastBankValue { get; set; }
    public decimal LastCashValue { get; set; }
    public DateTime? LastCashDate { get; set; }
    public DateTime? LastBankDate { get; set; }
    public string LastCashDateLocal { get; set; }
    public string LastBankDateLocal { get; set; }
}
