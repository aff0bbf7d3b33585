namespace RENNOTIA.Valtelix.Domain.Dtos
{
    /// <summary>
    /// The values a Loan is built from, mapped from the create and update loan commands. Code is
    /// zero for a new loan.
    /// </summary>
    public class LoanParamDto
    {
        public long Code { get; set; }
        public long PersonnelCode { get; set; }
        public int LoanTypeCode { get; set; }
        public long LoanAmount { get; set; }
        public long? CommissionAmount { get; set; }
        public string? StartDateLocal { get; set; }
        public long InstallmentAmount { get; set; }
        public IEnumerable<LoanInstallmentParamDto>? Installments { get; set; }
    }
}
