using System.ComponentModel.DataAnnotations.Schema;

namespace RENNOTIA.Valtelix.Domain.Entities.Treasury
{
    /// <summary>
    /// One payment attempt sent to a card terminal, kept in table Gn_PosLog. Approve tells
    /// whether the terminal accepted it; the card mask and trace number are empty when the
    /// terminal gave no data.
    /// </summary>
    [Table("Gn_PosLog")]
    public class PosLog
    {
        public PosLog(bool approve, string cardMaskNumber, long amount, string traceNumber, string terminalId,
            string message, long posCode)
        {
            Approve = approve;
            CardMaskNumber = cardMaskNumber;
            Amount = amount;
            TraceNumber = traceNumber;
            TerminalId = terminalId;
            Message = message;
            PosCode = posCode;
        }

        public bool Approve { get; set; }
        public string CardMaskNumber { get; set; }
        public long Amount { get; set; }
        public string TraceNumber { get; set; }
        public string TerminalId { get; set; }
        public string Message { get; set; }
        public long PosCode { get; set; }
    }
}
