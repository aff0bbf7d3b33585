/*
 * One numbered sheet of a cheque book, with its state as a byte plus a display name. Cancellation
 * date and user, amount, due date and correspondent are nullable and stay null when the sheet has
 * none.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Treasury.ChequeBook
{
    public class ChequeBookSheetDetailDto
    {
        public long Number { get; set; }
        public string StateName { get; set; } = null!;
        public byte State { get; set; }
        public DateTime? CancelledDate { get; set; }
        public string? CancelledDateLocal { get; set; }
        public int? CancelledUserCode { get; set; }
        public decimal? Amount { get; set; }
        public DateTime? DueDate { get; set; }
        public string? DueDateLocal { get; set; }
        public long? CorrespondentCode { get; set; }
        public string? CorrespondentName { get; set; }
    }
}
