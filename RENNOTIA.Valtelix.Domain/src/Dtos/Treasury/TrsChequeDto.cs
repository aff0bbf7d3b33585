namespace RENNOTIA.Valtelix.Domain.Dtos.Treasury
{
    /// <summary>
    /// The cheque a treasury operation moves. Code is set for a cheque already stored; Type is the
    /// cheque kind as a number.
    /// </summary>
    public class TrsChequeDto
    {
        public long? Code { get; set; }
        public long? CorrespondentCode { get; set; }
        public DateTime? Date { get; set; }
        public string Number { get; set; }
        public string SayadId { get; set; }
        public int? Type { get; set; }
        public string Summary { get; set; }
    }
}
