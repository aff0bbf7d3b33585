/*
 * Flat summary of one treasury document: type name, serial, number, fiscal year, document and
 * registration dates as DateTime and string, description, from and to text, amount, linked
 * accounting document code, operation type, confirmation flag and its name, issuer, currency,
 * sub-system and cash flow. Links to an invoice serial, a transfer, from and to cash desks or
 * banks, tracking data and received or paid cheques are nullable and stay null when absent.
 */
using RENNOTIA.Valtelix.Application.Enums.Sale;
using RENNOTIA.Valtelix.Domain.Enums.Treasury;

namespace RENNOTIA.Valtelix.Application.DTOs.Treasury.Document
{
    public sealed class TreasuryDocumentHeaderDto
    {
        public string TrsTypeName { get; set; } = null!;
        public long Serial { get; set; }
        public long Number { get; set; }
        public short FiscalYear { get; set; }
        public DateTime? Date { get; set; }
        public string? DateLocal { get; set; }
        public DateTime? RegDate { get; set; }
        public string? RegDateLocal { get; set; }
        public string? Description { get; set; }
        public string? From { get; set; }
        public string? To { get; set; }
        public decimal Amount { get; set; }
        public long? AccDocumentCode { get; set; }
        
        public long TrsOperationTypeCode { get; set; }
        public string TrsOperationTypeName { get; set; } = null!;
        
        public string? Summary { get; set; }
        public long? InvoiceSerial { get; set; }
        public long? TransferCode { get; set; }
        public long? FromCashDeskCode { get; set; }
        public long? ToCashDeskCode { get; set; }
        public long? FromBankCode { get; set; }
        public long? ToBankCode { get; set; }
        public string? TrackingCode { get; set; }
        public string? TrackingDate { get; set; }
        public bool IsConfirm { get; set; }
        public string? IsConfirmName { get; set; }
        public string IssuerUserName { get; set; } = null!;
        public long IssuerUserCode { get; set; }
        public long? ReceivedChequeCode { get; set; }
        public long? PaidChequeCode { get; set; }

        public string? CurrencyTypeName { get; set; }
        public long CurrencyCode { get; set; }
        
        /// <summary>
        /// Typed as the ShopSystemType enum from the sale enums, while TreasuryDocumentDto holds a
        /// field of the same name as a nullable byte.
        /// </summary>
        public ShopSystemType SubSystemCode { get; set; }
        public string? SubSystemName { get; set; }
        
        public short? CashFlowCode { get; set; }
        public string? CashFlowName { get; set; }
    }
}
