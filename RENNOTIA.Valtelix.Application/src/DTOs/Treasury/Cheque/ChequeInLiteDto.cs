/*
 * Light view of a ChequeIn record: code, number, date as DateTime and string, amount, summary, and
 * the correspondent's name and contact details. Only DateLocal is nullable.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Treasury.Cheque
{
    public class ChequeInLiteDto
    {
        public long Code { get; set; }
        public string Number { get; set; } = null!;
        public DateTime Date { get; set; }
        public string? DateLocal { get; set; }
        public long CorrespondentCode { get; set; }
        public string CorrespondentName { get; set; } = null!;
        public string CorrespondentMobileNo { get; set; } = null!;
        public string CorrespondentEmail { get; set; } = null!;
        public decimal Amount { get; set; }
        public string Summary { get; set; } = null!;
    }


}
