namespace RENNOTIA.Valtelix.Domain.Dtos
{
    /// <summary>
    /// One scheduled repayment of a loan; a null Code marks a new installment.
    /// </summary>
    public class LoanInstallmentParamDto
    {
        public long? Code { get; set; }
        public string DateLocal { get; set; }
        public long Amount { get; set; }
    }
}
