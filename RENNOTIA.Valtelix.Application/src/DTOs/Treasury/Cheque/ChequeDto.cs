/*
 * Flat row describing one cheque together with the treasury document line it sits on: document
 * date, number and serial, operation type, amount, cheque number, Sayad id and state,
 * correspondent, currency and rate, and the cash desk or bank account. Each Column attribute names
 * the data column its property maps to, so renaming a property keeps the mapping while editing an
 * attribute's string changes which column feeds it. Properties without an attribute are matched by
 * their own names.
 */
using System.ComponentModel.DataAnnotations.Schema;
using RENNOTIA.Valtelix.Domain.Enums.Treasury;

namespace RENNOTIA.Valtelix.Application.DTOs.Treasury.Cheque
{
    public class ChequeDto
    {
        [Column("DateSanadM")]
        public DateTime DocumentDate { get; set; }
        [Column("DateSanad")]
        public string? DocumentDateLocal { get; set; }
        [Column("codesanad")]
        public long DocumentSerial { get; set; }
        [Column("CodeAtfSanad")]
        public long DocumentNumber { get; set; }
        [Column("Summery")]
        public string? DocumentSummary { get; set; }
        [Column("CodeRiz")]
        public long DocumentItemCode { get; set; }
        
        [Column("CodeNoeAmaliyat")]
        public int TrsOperationTypeCode { get; set; }
        [Column("nameAmaliyat")]
        public string TrsOperationTypeName { get; set; } = null!;
        [Column("Mablagh")]
        public decimal Amount { get; set; }
        
        [Column("code_chek")]
        public long ChequeCode { get; set; }
        /// <summary>
        /// ChequeDate has no Column attribute, so it is filled only from a column named ChequeDate,
        /// while ChequeDateLocal below has its own mapped column.
        /// </summary>
        public DateTime? ChequeDate { get; set; }
        [Column("DateSarResid")]
        public string? ChequeDateLocal { get; set; }
        [Column("ChkNo")]
        public string ChequeNumber { get; set; } = null!;
        
        /// <summary>
        /// Received -> در جریان - Deposited -> واریز شده - Bounced -> برگشت شده - Cleared -> وصول شده - Blocked -> مسدود شده
        /// </summary>
        [Column("NameStateCheque")]
        public string ChequeStateName { get; set; } = null!;
        
        [Column("SayadId")]
        public string ChequeSayadId { get; set; } = null!;
        [Column("MablaghCurrency")]
        public decimal ChequeAmount { get; set; }
        
        [Column("CheckType")]
        public int ChequeType { get; set; }
        public string? ChequeSummary { get; set; }
        [Column("chek_in")]
        public bool IsChequeIn { get; set; }
        [Column("CodeHs_Sanad")]
        public long AccDocumentNumber { get; set; }
        [Column("Codetarafh")]
        public long CorrespondentCode { get; set; }
        [Column("FullNameFamil")]
        public string CorrespondentName { get; set; } = null!;
        /// <summary>
        /// Starts at 1130 and keeps that value unless a mapper or caller assigns another.
        /// </summary>
        public long LinkedSubsidiaryAccountCode { get; set; } = 1130;
        [Column("CodeArz")]
        public long CurrencyTypeCode { get; set; }
        /// <summary>
        /// CurrencyTypeName and CurrencyTypeDecimalCount have no Column attribute, unlike the
        /// currency code and rate around them.
        /// </summary>
        public string CurrencyTypeName { get; set; } = null!;
        public int CurrencyTypeDecimalCount { get; set; }
        [Column("ZaribArz")]
        public decimal CurrencyRate { get; set; }
        [Column("CodeMahal")]
        public long BankAccountCashDeskCode { get; set; }
        [Column("NameMahal")]
        public string BankAccountCashDeskName { get; set; } = null!;
        [Column("SummeryRiz")]
        public string Summary { get; set; } = null!;
        [Column("NameBank")]
        public string NameBank { get; set; } = null!;
    }
}
