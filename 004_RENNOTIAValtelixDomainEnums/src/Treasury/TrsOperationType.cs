namespace RENNOTIA.Valtelix.Domain.Enums.Treasury;

/// <summary>
/// Values 14 to 19 are unused; payment cheque operations start at 20.
/// </summary>
public enum TrsOperationType
{
    Receive = 1,
    Payment = 2,
    ChequeToBankDirect = 3,
    ChequeToBankTransfer = 4,
    ChequeDuringCashDeclaration = 5,
    ChequeToCashDeskBack = 6,
    ChequeToCustomer = 7,
    ChequeToOwner = 8,
    Transfer = 9,
    ChequeToCashDeskDirect = 10,
    ChequeCost = 11,
    ExpendedChequeToCashDeskBack = 12,
    ChequeToCashDeskTransfer = 13,
    PaymentChequeCashDeclaration = 20,
    PaymentChequeCanceled = 21,
    PaymentChequeToOwner = 22
}
