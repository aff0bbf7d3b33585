/*
 * Light view of a ChequeOut record: code, number, date as DateTime and string, cheque book and
 * bank account with their names, the correspondent's name, contact details and national code,
 * amount, summary and a print form value. Only DateLocal is nullable.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Treasury.Cheque
{
    public class ChequeOutLiteDto
    {
        public long Code { get; set; }
        public string Number { get; set; } = null!;
        public DateTime Date { get; set; }
        public string? DateLocal { get; set; }

        public long ChequeBookCode { get; set; }
        public string ChequeBookName { get; set; } = null!;

        public long CorrespondentCode { get; set; }
        public string CorrespondentName { get; set; } = null!;
        public string CorrespondentMobileNo { get; set; } = null!;
        public string CorrespondentEmail { get; set; } = null!;
        public string CorrespondentNationalCode { get; set; } = null!;

        public decimal Amount { get; set; }
        public string Summary { get; set; } = null!;
        public string PrintForm { get; set; } = null!;

        public long BankAccountCode { get; set; }
        public string BankAccountName { get; set; } = null!;
    }
}
