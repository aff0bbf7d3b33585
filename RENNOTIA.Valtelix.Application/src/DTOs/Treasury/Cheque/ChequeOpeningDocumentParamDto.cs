/*
 * Input for saving a cheque opening document: a date, an optional summary, the subsidiary account
 * with optional detail, cost center and project accounts, and the incoming and outgoing cheque
 * lines. Each in line names a destination cash desk and each out line names a cheque book; both
 * codes are non-nullable, so one that is not sent arrives as 0.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Treasury.Cheque
{
    public class ChequeOpeningDocumentParamDto
    {
        public DateTime Date { get; set; }
        public string? Summary { get; set; }

        public long SubsidiaryAccountCode { get; set; }
        public long? DetailAccountCode { get; set; }
        public long? CostCenterAccountCode { get; set; }
        public long? ProjectAccountCode { get; set; }

        public IEnumerable<ChequeOpeningDocumentItemInParamDto> ChequesIn { get; set; } = [];
        public IEnumerable<ChequeOpeningDocumentItemOutParamDto> ChequesOut { get; set; } = [];
    }


    public class ChequeOpeningDocumentItemInParamDto
    {
        public decimal Amount { get; set; }
        public long ToCashDeskCode { get; set; }

        public string? Number { get; set; }
        public string? SayadId { get; set; }
        public DateTime? Date { get; set; }
        public string? BankName { get; set; }
        public string? PhoneNo { get; set; }
        public string? Summary { get; set; }
        
        //might optional
        public long? CurrencyTypeCode { get; set; }
        /// <summary>
        /// CurrencyRate is a plain decimal, so when it is not sent it arrives as 0 rather than
        /// null, even though CurrencyTypeCode above can be null.
        /// </summary>
        public decimal CurrencyRate { get; set; }
        
        //optional
        public long? ItemCode { get; set; }
    }


    public class ChequeOpeningDocumentItemOutParamDto
    {
        public decimal Amount { get; set; }
        public long ChequeBookCode { get; set; }

        public string? Number { get; set; }
        public string? SayadId { get; set; }
        public DateTime? Date { get; set; }
        
        //might optional
        public long? CurrencyTypeCode { get; set; }
        public decimal CurrencyRate { get; set; }

        //optional
        public long? ItemCode { get; set; }
    }
}
