using System.ComponentModel.DataAnnotations.Schema;

namespace RENNOTIA.Valtelix.Domain.Entities.Salary
{
    /// <summary>
    /// An education level, stored in HD_Education; TaxEquivalentCode is its code in the tax
    /// office lists. A missing code is stored as zero so the repository generates the next one.
    /// </summary>
    [Table("HD_Education")]
    public class EducationType
    {
        public EducationType(string? name, int taxEquivalentCode, short? code)
        {
            Name = name;
            TaxEquivalentCode = taxEquivalentCode;
            Code = code ?? 0;
        }

        public short Code { get; set; }
        public string? Name { get; set; }
        public int TaxEquivalentCode { get; set; }
    }
}
