using System.ComponentModel.DataAnnotations.Schema;

namespace RENNOTIA.Valtelix.Domain.Entities.Accounting
{
    /// <summary>
    /// Links a subsidiary account (CodeMoain) to a floating detail-account group (CodeShenavar),
    /// table TblMoainShenavar.
    /// </summary>
    [Table("TblMoainShenavar")]
    public class TblMoainShenavar
    {
        public long CodeMoain { get; set; }
        public long CodeShenavar { get; set; }
    }
}
