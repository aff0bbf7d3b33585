namespace RENNOTIA.Valtelix.Domain.Dtos.Treasury
{
    /// <summary>
    /// A received cheque, with the drawer's bank and phone and whether it has bounced.
    /// </summary>
    public class ChequeInDto : TrsChequeDto
    {
        public string BankName { get; set; }
        public string PhoneNo { get; set; }
        public bool IsBounced { get; set; }
    }
}
