/*
 * One line of a treasury document as it is read back. A line can name a bank account, cash desk,
 * correspondent or cost/income type, each optional and paired with its name. The subsidiary
 * account is required, while detail, cost center and project accounts are optional. The line also
 * carries amount and base amount with currency code, name, decimal count and rate, cheque fields
 * that stay null on lines without a cheque, the operation type, tracking code and date, summary,
 * commission and cash flow code.
 */
using RENNOTIA.Valtelix.Domain.Enums.Treasury;

namespace RENNOTIA.Valtelix.Application.DTOs.Treasury.Document
{
    public class TreasuryDocumentItemDto
    {
        public long Code { get; set; }
        public long? BankAccountCode { get; set; }
        public string? BankAccountName { get; set; }
        public long? CashDeskCode { get; set; }
        public string? CashDeskName { get; set; }

        public long? CorrespondentCode { get; set; }
        public string? CorrespondentName { get; set; }

        public long? CostIncomeTypeCode { get; set; }
        public string? CostIncomeTypeName { get; set; }

        public long SubsidiaryAccountCode { get; set; }
        public string SubsidiaryAccountName { get; set; } = null!;
        public long? DetailAccountCode { get; set; }
        public string? DetailAccountName { get; set; }

        public long? CostCenterAccountCode { get; set; }
        public string? CostCenterAccountName { get; set; }
        public long? ProjectAccountCode { get; set; }
        public string? ProjectAccountName { get; set; }

        public decimal Amount { get; set; }
        public decimal BaseAmount { get; set; }

        public long CurrencyTypeCode { get; set; }
        public string CurrencyTypeName { get; set; } = null!;
        public int CurrencyTypeDecimalCount { get; set; }
        
        public decimal CurrencyRate { get; set; }

        /// <summary>
        /// The cheque date is split: the DateTime is here and its string form is ChequeDateLocal
        /// near the end.
        /// </summary>
        public DateTime? ChequeDate { get; set; }
        public string? ChequeNumber { get; set; }
        public string? ChequeSayadId { get; set; }
        public int? ChequeType { get; set; }
        public long? ChequeCode { get; set; }
        public string? ChequeSummary { get; set; }

        public string? ChequePhoneNo { get; set; }
        public string? BankName { get; set; }
        public long? ChequeBookCode { get; set; }
        public string? ChequeBookName { get; set; }


        public long? LinkCode { get; set; } //BankAccountCode or CashDeskCode
        public int TrsOperationTypeCode { get; set; }
        public string TrsOperationTypeName { get; set; } = null!;
        public string? TrackingCode { get; set; }
        public string? TrackingDate { get; set; }

        public string? Summary { get; set; }
        /// <summary>
        /// Commission is nullable, so null (no value recorded) is kept apart from 0.
        /// </summary>
        public decimal? Commission { get; set; }

        public string AccountName { get; set; } = null!;
        public string? FromTo { get; set; }
        public string? ChequeDateLocal { get; set; }
        public short? CashFlowCode { get; set; }
    }
}
