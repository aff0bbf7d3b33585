using System.ComponentModel.DataAnnotations.Schema;

namespace RENNOTIA.Valtelix.Domain.Entities.Salary
{
    /// <summary>
    /// One scheduled repayment of a loan, stored in LoanInstallment. A missing code is stored as
    /// zero, which marks a new installment.
    /// </summary>
    [Table("LoanInstallment")]
    public class LoanInstallment
    {
        public LoanInstallment(string dateLocal, long amount, long? code = null)
        {
            DateLocal = dateLocal;
            Amount = amount;
            Code = code ?? 0;
        }

        public long Code { get; set; }
        public string DateLocal { get; set; }
        public long Amount { get; set; }
    }
}
