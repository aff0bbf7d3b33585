using System.ComponentModel.DataAnnotations.Schema;

namespace RENNOTIA.Valtelix.Domain.Entities.Treasury.ChequeBookAggregate
{
    /// <summary>
    /// A cancelled sheet of a cheque book, table CancelledChequeBookSheet, identified by the book
    /// code and the cheque number. Date and User record when and by whom it was cancelled;
    /// ChequeBookName is the book's name, carried for the log of the change.
    /// </summary>
    [Table("CancelledChequeBookSheet")]
    public class CancelledChequeBookSheet
    {
        public CancelledChequeBookSheet(long chequeBookCode, long chequeNumber, DateTime date, int user,
            string chequeBookName)
        {
            ChequeBookCode = chequeBookCode;
            ChequeNumber = chequeNumber;
            Date = date;
            User = user;
            ChequeBookName = chequeBookName;
        }

        public long ChequeBookCode { get; set; }
        public long ChequeNumber { get; set; }
        public DateTime Date { get; set; }
        public int User { get; set; }
        public string ChequeBookName { get; set; }
    }
}
