/*
 * Codes for cheque operations; the values are not contiguous, running 3 to 8, 10 to 13, then 20 to
 * 22.
 */
namespace RENNOTIA.Valtelix.Application.Enums.Treasury
{
    public enum ChequeOperationType
    {
        ChequeToBankDirect = 3,

        ChequeToBankTransfer = 4,

        ChequeDuringCashDeclaration = 5,

        ChequeToCashDeskBack = 6,

        ChequeToCustomer = 7,

        ChequeToOwner = 8,

        ChequeToCashDeskDirect = 10,

        ChequeCost = 11,

        BackExpendedChequeToCashDesk = 12,

        ChequeToCashDeskTransfer = 13,
        #region چک پرداختی

        /// <summary>
        /// The PaymentCheque members sit apart from the rest, at 20 to 22.
        /// </summary>
        PaymentChequeCashDeclaration = 20,

        PaymentChequeCanceled = 21,

        PaymentChequeToOwner = 22
        #endregion
    }
}
