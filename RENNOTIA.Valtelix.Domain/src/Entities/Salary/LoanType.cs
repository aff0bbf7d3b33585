using System.ComponentModel.DataAnnotations.Schema;

namespace RENNOTIA.Valtelix.Domain.Entities.Salary
{
    /// <summary>
    /// A kind of loan given to personnel, stored in LoanType. A missing code is stored as zero so
    /// the repository generates the next one.
    /// </summary>
    [Table("LoanType")]
    public class LoanType
    {
        public LoanType(int? code, string name)
        {
            Code = code ?? 0;
            Name = name;
        }

        public int Code { get; set; }
        public string Name { get; set; }
    }
}
