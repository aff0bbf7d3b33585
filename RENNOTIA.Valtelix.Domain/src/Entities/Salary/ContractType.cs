using System.ComponentModel.DataAnnotations.Schema;

namespace RENNOTIA.Valtelix.Domain.Entities.Salary
{
    /// <summary>
    /// A contract type of the payroll, stored in Hd_ContractTypes. A code of zero or less asks the
    /// repository to generate the next code on insert.
    /// </summary>
    [Table("Hd_ContractTypes")]
    public class ContractType
    {
        public ContractType(string name, bool isHour, byte? taxEquivalentCode, int code)
        {
            Name = name;
            IsHour = isHour;
            TaxEquivalentCode = taxEquivalentCode;
            Code = code;
        }

        public int Code { get; set; }
        public string Name { get; set; }
        public bool IsHour { get; set; }
        public byte? TaxEquivalentCode { get; set; }
    }
}
