/*
 * Source and destination pairs for a fund transfer, numbered 1 to 5 with no gaps.
 */
namespace RENNOTIA.Valtelix.Application.Enums.Treasury
{
    public enum FundTransferRequestType
    {
        CashDeskToCashDesk = 1,
        CashDeskToBankAccount = 2,
        BankAccountToBankAccount = 3,
        BankAccountToCashDesk = 4,
        CorrespondentToCorrespondent = 5
    }
}
