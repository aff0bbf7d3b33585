using System.ComponentModel.DataAnnotations.Schema;
using RENNOTIA.Valtelix.Domain.ValueObjects;

namespace RENNOTIA.Valtelix.Domain.Entities.Treasury.CapitalDocumentAggregate
{
    /// <summary>
    /// One line of a capital document, table Khz_Riz_SanadTankhah. Code 0 marks a line not stored
    /// yet. Account holds the ledger accounts the line posts to, once they are set.
    /// </summary>
    [Table("Khz_Riz_SanadTankhah")]
    public class CapitalDocumentItem
    {
        public CapitalDocumentItem(int index, long amount, string summary, string trackingCode, DateTime? trackingDate,
            Account account, long code)
        {
            Index = index;
            Amount = amount;
            Summary = summary;
            TrackingCode = trackingCode;
            TrackingDate = trackingDate;
            Account = account;
            Code = code;
        }

        public long Code { get; set; }
        public int Index { get; set; }
        public long Amount { get; set; }
        public string Summary { get; set; }
        public string TrackingCode { get; set; }
        public DateTime? TrackingDate { get; set; }
        public Account Account { get; set; }
    }
}
