using System.ComponentModel.DataAnnotations.Schema;

namespace RENNOTIA.Valtelix.Domain.Entities.Production
{
    /// <summary>
    /// A kind of direct production cost, stored in Tl_HazinehKhadamatTypes, with the accounts it is
    /// posted to. A missing code is stored as zero so the repository generates the next one.
    /// </summary>
    [Table("Tl_HazinehKhadamatTypes")]
    public class CostType
    {
        public CostType(string name, long? subsidiaryAccountCode, long? detailAccountCode, long? costCenterAccountCode,
            long? projectAccountCode, string summary, long? code)
        {
            Name = name;
            SubsidiaryAccountCode = subsidiaryAccountCode;
            DetailAccountCode = detailAccountCode;
            CostCenterAccountCode = costCenterAccountCode;
            ProjectAccountCode = projectAccountCode;
            Summary = summary;
            Code = code ?? 0;
        }

        public long Code { get; set; }
        public string Name { get; set; }
        public long? SubsidiaryAccountCode { get; set; }
        public long? DetailAccountCode { get; set; }
        public long? CostCenterAccountCode { get; set; }
        public long? ProjectAccountCode { get; set; }
        public string Summary { get; set; }
    }
}
