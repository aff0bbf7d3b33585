using System.ComponentModel.DataAnnotations.Schema;
using Utils;

namespace RENNOTIA.Valtelix.Domain.Entities.Production.FormulaAggregate
{
    /// <summary>
    /// A production formula (recipe) of a product, stored in Tl_Formula and keyed by Serial; its
    /// supplies and wastes are FormulaDetail rows and its direct costs FormulaCost rows. A missing
    /// serial is stored as zero so the repository generates the next one. RegDate is kept twice: as
    /// a DateTime and as the local date text (RegDateFa).
    /// </summary>
    [Table("Tl_Formula")]
    public class Formula
    {
        public Formula(string name, long productCode, long? productPropertyCode, long unitCode, long? storeCode,
            string version, string summary, DateTime? regDate = null, long? serial = null)
        {
            Name = name;
            ProductCode = productCode;
            ProductPropertyCode = productPropertyCode;
            UnitCode = unitCode;
            StoreCode = storeCode;
            Version = version;
            Summary = summary;
            RegDate = regDate;
            Serial = serial ?? 0;
        }

        public long Serial { get; set; }
        public string Name { get; set; }
        public long ProductCode { get; set; }
        public long? ProductPropertyCode { get; set; }
        public long UnitCode { get; set; }
        public long? StoreCode { get; set; }
        public string Version { get; set; }
        public string Summary { get; set; }

        /// <summary>
        /// Written on insert only.
        /// </summary>
        public DateTime? RegDate { get; set; }
        public string? RegDateFa => RegDate?.GetSystemDate();
    }
}
