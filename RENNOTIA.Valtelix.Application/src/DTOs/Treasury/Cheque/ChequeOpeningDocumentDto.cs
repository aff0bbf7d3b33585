/*
 * Describes a cheque opening document as it is read back: a header with date, number, serial,
 * confirmation flag, linked accounting document number, issuer and fiscal year; the subsidiary
 * account with optional detail, cost center and project accounts; and two lists of cheque lines.
 * ChequesIn lines point at a destination cash desk, while ChequesOut lines point at a bank account
 * and a cheque book. Each line has an amount and a base amount, a currency code, name, decimal
 * count and rate, the cheque's number, Sayad id and date, and the operation type and accounts of
 * its transaction. Both lists default to empty, so a document without cheques of one kind yields
 * an empty sequence, not null.
 */
using RENNOTIA.Valtelix.Domain.Enums.Treasury;

namespace RENNOTIA.Valtelix.Application.DTOs.Treasury.Cheque
{
    public class ChequeOpeningDocumentDto
    {
        public string Summary { get; set; } = null!;
        public DateTime Date { get; set; }
        public string? DateLocal { get; set; } = null!;
        public long Number { get; set; }
        public long Serial { get; set; }
        public bool IsConfirmed { get; set; }
        public long AccDocumentNumber { get; set; }
        public int IssuerUserCode { get; set; }
        public short FiscalYear { get; set; }
        
        public long SubsidiaryAccountCode { get; set; }
        public long? DetailAccountCode { get; set; }
        public long? CostCenterAccountCode { get; set; }
        public long? ProjectAccountCode { get; set; }
        
        public IEnumerable<ChequeOpeningDocumentItemInDto> ChequesIn { get; set; }=[];
        public IEnumerable<ChequeOpeningDocumentItemOutDto> ChequesOut { get; set; }=[];
    }

    public class ChequeOpeningDocumentItemInDto
    {
        public long ItemCode { get; set; }
        public string ItemSummary { get; set; } = null!;
        
        public long? ToCashDeskCode { get; set; }
        public string? ToCashDeskName { get; set; }


        public decimal Amount { get; set; }
        /// <summary>
        /// BaseAmount sits beside Amount and CurrencyRate, but nothing in this class computes one
        /// from another, so whatever fills the line must set each of them.
        /// </summary>
        public decimal BaseAmount { get; set; }

        public long CurrencyTypeCode { get; set; }
        public string CurrencyTypeName { get; set; } = null!;
        public int CurrencyTypeDecimalCount { get; set; }
        
        public decimal CurrencyRate { get; set; }

        public string? PhoneNo { get; set; }

        public string? Number { get; set; }
        public string? SayadId { get; set; }
        public string? BankName { get; set; }

        public string? DateLocal { get; set; }
        public DateTime? Date { get; set; }
        
        public long ChequeCode { get; set; }
        
        //CHEQUE TRANSACTIONS
        public int TrsOperationTypeCode { get; set; }
        public string TrsOperationTypeName { get; set; } = null!;

        public long SubsidiaryAccountCode { get; set; }
        public string SubsidiaryAccountName { get; set; } = null!;

        public long? DetailAccountCode { get; set; }
        public string? DetailAccountName { get; set; }
    }

    public class ChequeOpeningDocumentItemOutDto
    {
        public long ItemCode { get; set; }
        public string ItemSummary { get; set; } = null!;

        /// <summary>
        /// This is nullable, unlike ChequeBookCode, so an out line can come back with no bank
        /// account.
        /// </summary>
        public long? BankAccountCode { get; set; }
        public string? BankAccountName { get; set; }

        
        public decimal Amount { get; set; }
        public decimal BaseAmount { get; set; }

        public long CurrencyTypeCode { get; set; }
        public string CurrencyTypeName { get; set; } = null!;
        public int CurrencyTypeDecimalCount { get; set; }
        
        public decimal CurrencyRate { get; set; }

        public string Number { get; set; } = null!;
        public string? SayadId { get; set; }
        /// <summary>
        /// Starts at 11301 and keeps that value unless the reader or caller assigns another, so an
        /// unset line still reports a cheque book code.
        /// </summary>
        public long ChequeBookCode { get; set; } = 11301;
        public string ChequeBookName { get; set; } = null!;


        public string? DateLocal { get; set; }
        public DateTime? Date { get; set; }
        
        public long ChequeCode { get; set; }
        
        public int TrsOperationTypeCode { get; set; }
        public string TrsOperationTypeName { get; set; } = null!;

        public long SubsidiaryAccountCode { get; set; }
        public string SubsidiaryAccountName { get; set; } = null!;

        public long? DetailAccountCode { get; set; }
        public string? DetailAccountName { get; set; }
    }
}
