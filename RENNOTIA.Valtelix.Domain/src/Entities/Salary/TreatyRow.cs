using System.ComponentModel.DataAnnotations.Schema;

namespace RENNOTIA.Valtelix.Domain.Entities.Salary
{
    /// <summary>
    /// A treaty row of the insurance list, stored in TreatyRow, with the detail account its
    /// insurance is posted to.
    /// </summary>
    [Table("TreatyRow")]
    public class TreatyRow
    {
        public TreatyRow(string name, long? insuranceDetailAccountCode, long code)
        {
            Name = name;
            InsuranceDetailAccountCode = insuranceDetailAccountCode;
            Code = code;
        }

        public long Code { get; set; }
        public string Name { get; set; }
        public long? InsuranceDetailAccountCode { get; set; }
    }
}
