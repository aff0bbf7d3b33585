namespace RENNOTIA.Valtelix.Domain.Dtos.Treasury
{
    /// <summary>
    /// An issued cheque, drawn from a sheet of the named cheque book.
    /// </summary>
    public class ChequeOutDto : TrsChequeDto
    {
        public long ChequeBookCode { get; set; }
    }
}
