/*
 * Describes one cheque movement as a from side and a to side. Each side can name a correspondent,
 * a cash desk or a bank account, plus a subsidiary account and optional detail, cost center and
 * project accounts, with every code paired with its name. Only the two subsidiary account codes
 * are non-nullable, so they always hold a value (0 if unset), while the other party fields stay
 * null when they do not apply. The remaining fields record the operation type, amount and base
 * amount, currency and rate, the cheque's details, and the treasury document serial, number and
 * article plus the accounting document number.
 */
using RENNOTIA.Valtelix.Domain.Enums.Treasury;

namespace RENNOTIA.Valtelix.Application.DTOs.Treasury.Cheque
{
    public sealed class ChequeTurnoverDto
    {
        public long? FromCorrespondentCode { get; set; }
        public string? FromCorrespondentName { get; set; }
        public long? FromCashDeskCode { get; set; }
        public string? FromCashDeskName { get; set; }
        public long? FromBankAccountCode { get; set; }
        public string? FromBankAccountName { get; set; }
        public long FromSubsidiaryAccountCode { get; set; }
        public string FromSubsidiaryAccountName { get; set; } = null!;
        public long? FromDetailAccountCode { get; set; }
        public string? FromDetailAccountName { get; set; }
        public long? FromCostCenterAccountCode { get; set; }
        public string? FromCostCenterAccountName { get; set; }
        public long? FromProjectAccountCode { get; set; }
        public string? FromProjectAccountName { get; set; }

        public long? ToCorrespondentCode { get; set; }
        public string? ToCorrespondentName { get; set; }
        public long? ToCashDeskCode { get; set; }
        public string? ToCashDeskName { get; set; }
        public long? ToBankAccountCode { get; set; }
        public string? ToBankAccountName { get; set; }
        public long ToSubsidiaryAccountCode { get; set; }
        public string ToSubsidiaryAccountName { get; set; } = null!;
        public long? ToDetailAccountCode { get; set; }
        public string? ToDetailAccountName { get; set; }
        public long? ToCostCenterAccountCode { get; set; }
        public string? ToCostCenterAccountName { get; set; }
        public long? ToProjectAccountCode { get; set; }
        public string? ToProjectAccountName { get; set; }
        
        public int TrsOperationType { get; set; }
        public string TrsOperationTypeName { get; set; } = null!;
        public decimal Amount { get; set; }
        public decimal BaseAmount { get; set; }
        public DateTime? ChequeDate { get; set; }
        public string? ChequeDateLocal { get; set; }
        public string? ChequeNumber { get; set; }
        public string? ChequeSayadId { get; set; }
        public int ChequeType { get; set; }
        /// <summary>
        /// ChequeCode is a string here, whereas the cheque code is a long in ChequeDto and in the
        /// opening document lines.
        /// </summary>
        public string? ChequeCode { get; set; }
        public string? ChequeSummary { get; set; }
        public string? Summary { get; set; }

        public long CurrencyTypeCode { get; set; }
        public decimal CurrencyRate { get; set; }
        public long TrsDocumentSerial { get; set; }
        public long TrsDocumentNumber { get; set; }
        public long AccDocumentNumber { get; set; }
        public long TrsArticleCode { get; set; }
        public long? ChequeBookCode { get; set; }

        public DateTime Date { get; set; }
        public string DateLocal { get; set; } = null!;
    }
}
