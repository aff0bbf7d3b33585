using System.ComponentModel.DataAnnotations.Schema;
using Utils;

namespace RENNOTIA.Valtelix.Domain.Entities.Accounting
{
    /// <summary>
    /// A bank statement (صورتحساب بانک) kept for bank discrepancy (مغایرت بانکی), stored in table
    /// Hs_ConfilictBank for one bank detail account under a subsidiary account. A code of 0 is
    /// generated on insert and written back.
    /// </summary>
    [Table("Hs_ConfilictBank")]
    public class BankStatement
    {
        /// <summary>
        /// A new statement: the start date comes as a local (system calendar) date and the
        /// registration date is now.
        /// </summary>
        public BankStatement(string? startDateLocal, long bankDetailAccountCode, long subsidiaryAccountCode)
        {
            StartDate = startDateLocal.GetSystemDate();
            RegDate = DateTime.Now;
            BankDetailAccountCode = bankDetailAccountCode;
            SubsidiaryAccountCode = subsidiaryAccountCode;
        }

        public BankStatement(long code, string? startDateLocal, long bankDetailAccountCode, long subsidiaryAccountCode)
            : this(startDateLocal, bankDetailAccountCode, subsidiaryAccountCode)
        {
            Code = code;
        }

        public long Code { get; set; }
        public long BankDetailAccountCode { get; set; }
        public long SubsidiaryAccountCode { get; set; }
        public DateTime? StartDate { get; set; }
        public DateTime RegDate { get; set; }
        public decimal PreviousBalance { get; set; }
        public bool IsFileOnly { get; set; }
        /// <summary>
        /// Stored in OrderDesc: the statement's rows run from the newest date to the oldest.
        /// </summary>
        public bool IsReverseDateTime { get; set; }
        public long? PatternCode { get; set; }
        public string? WebServiceUrl { get; set; }
    }
}
