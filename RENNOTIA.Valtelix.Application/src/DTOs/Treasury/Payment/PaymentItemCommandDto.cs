/*
 * Command form of one payment line: a summary, an amount, an optional currency code and rate, and
 * separate slots for a cash, bank, wallet, cheque or cost leg. The class itself does not enforce
 * how many legs are set. Code is nullable.
 */
using RENNOTIA.Valtelix.Application.Enums.Treasury;

namespace RENNOTIA.Valtelix.Application.DTOs.Treasury.Payment;

public class PaymentItemCommandDto
{
    public string Summary { get; set; }

    public decimal Amount { get; set; }

    public long? CurrencyTypeCode { get; set; }
    
    public decimal? CurrencyRate { get; set; }

    public PaymentItemCashCommandDto Cash { get; set; }

    public PaymentItemBankCommandDto Bank { get; set; }
    
    public PaymentItemWalletCommandDto Wallet { get; set; }

    public PaymentItemChequeCommandDto ChequeOut { get; set; }

    public PaymentItemCostCommandDto Cost { get; set; }  
    
    public long? Code { get; set; } 
    
    public string TrackingCode { get; set; }

    public string TrackingDate { get; set; }
}
