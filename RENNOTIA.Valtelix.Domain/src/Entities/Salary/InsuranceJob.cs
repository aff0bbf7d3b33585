using System.ComponentModel.DataAnnotations.Schema;

namespace RENNOTIA.Valtelix.Domain.Entities.Salary
{
    /// <summary>
    /// A job of the insurance office list, stored in Hd_InsurJobs. A missing code is stored as
    /// zero so the repository generates the next one.
    /// </summary>
    [Table("Hd_InsurJobs")]
    public class InsuranceJob
    {
        public InsuranceJob(string name, string insuranceCode, int? code)
        {
            Name = name;
            InsuranceCode = insuranceCode;
            Code = code ?? 0;
        }

        public int Code { get; set; }
        public string Name { get; set; }
        public string InsuranceCode { get; set; }
    }
}
