using System.ComponentModel.DataAnnotations.Schema;

namespace RENNOTIA.Valtelix.Domain.Entities.Accounting
{
    /// <summary>
    /// The code lengths of each level of the chart of accounts, the single row of table
    /// HS_CodeingLength.
    /// </summary>
    [Table("HS_CodeingLength")]
    public class CodeingSetting
    {
        public short GroupAccountLength { get; set; }
        public short LedgerAccountLength { get; set; }
        public short SubsidiaryAccountLength { get; set; }
        public short DetailAccountLength { get; set; }
        public short DetailAccountGroupLength { get; set; }
    }
}
