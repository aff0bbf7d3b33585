/*
 * CashDesk is 1, Store 2 and Delivery 3; 0 has no member.
 */
namespace RENNOTIA.Valtelix.Application.Enums;


public enum AutoPrintType
{
    CashDesk = 1,
    
    Store = 2,
    
    Delivery = 3
}
