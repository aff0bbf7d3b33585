using System.ComponentModel.DataAnnotations.Schema;

namespace RENNOTIA.Valtelix.Domain.Entities.Accounting
{
    /// <summary>
    /// A ledger account (کل), stored in table Tblkol under a group account (Code_Group). The
    /// financial statement code is Code_SoratMali.
    /// </summary>
    [Table("Tblkol")]
    public class LedgerAccount
    {
        /// <summary>
        /// For an update: the group account is not changed, so it is not given.
        /// </summary>
        public LedgerAccount(long code, string? name, string? latinName, int state, long? financialStatementCode)
        {
            Code = code;
            Name = name;
            LatinName = latinName;
            State = state;
            FinancialStatementCode = financialStatementCode;
        }

        public LedgerAccount(long code, string? name, string? latinName, int state, long? financialStatementCode,
                             long groupAccountCode)
            : this(code, name, latinName, state, financialStatementCode)
        {
            GroupAccountCode = groupAccountCode;
        }

        public long Code { get; set; }
        public string? Name { get; set; }
        public string? LatinName { get; set; }
        public long GroupAccountCode { get; set; }
        public int State { get; set; }
        public long? FinancialStatementCode { get; set; }
    }
}
