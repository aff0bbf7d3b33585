using System.ComponentModel.DataAnnotations.Schema;
using RENNOTIA.Valtelix.Domain.Dtos;

namespace RENNOTIA.Valtelix.Domain.Entities.Salary
{
    /// <summary>
    /// A loan given to a person, stored in Loan, with its repayment schedule in LoanInstallment.
    /// Code is zero for a new loan, which the repository then numbers.
    /// </summary>
    [Table("Loan")]
    public class Loan
    {
        public Loan(LoanParamDto param)
        {
            Code = param.Code;
            LoanTypeCode = param.LoanTypeCode;
            PersonnelCode = param.PersonnelCode;
            LoanAmount = param.LoanAmount;
            CommissionAmount = param.CommissionAmount;
            StartDateLocal = param.StartDateLocal;
            InstallmentAmount = param.InstallmentAmount;
            LoanInstallments = (param.Installments ?? Enumerable.Empty<LoanInstallmentParamDto>())
                .Select(x => new LoanInstallment(x.DateLocal, x.Amount, x.Code))
                .ToList();
        }

        public long Code { get; set; }
        public int LoanTypeCode { get; set; }
        public long PersonnelCode { get; set; }
        public long LoanAmount { get; set; }
        public long? CommissionAmount { get; set; }
        public string? StartDateLocal { get; set; }
        public long InstallmentAmount { get; set; }

        /// <summary>
        /// Installments with code zero are new; the others are already stored.
        /// </summary>
        public List<LoanInstallment> LoanInstallments { get; set; }
    }
}
