/*
 * Entity for one statement row, built through a constructor that takes every column. Amounts are
 * whole longs, so no fractional part can be stored.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace RENNOTIA.Valtelix.Domain.Entities.Accounting
{
    /// <summary>
    /// One row of a bank statement, stored in table Hs_confilict_Riz (CodeRiz). A null or zero code
    /// is generated on insert and written back.
    /// </summary>
    [Table("Hs_confilict_Riz")]
    public class BankStatementItem
    {
        public BankStatementItem(long bankStatementCode, long index, DateTime trackingDate, string? trackingCode,
                                 string? summary, long balance, long debit, long credit, string? description,
                                 long? code = null)
        {
            BankStatementCode = bankStatementCode;
            Index = index;
            TrackingDate = trackingDate;
            TrackingCode = trackingCode;
            Summary = summary;
            Balance = balance;
            Debit = debit;
            Credit = credit;
            Description = description;
            // code ?? 0 turns an omitted code into 0. For example, new BankStatementItem(5, 1,
            // ...) without a code gives Code 0, while passing code: 42 keeps 42.
            Code = code ?? 0;
        }

        /// <summary>
        /// Code has a public setter, so the value written back after an insert can be assigned.
        /// </summary>
        public long Code { get; set; }
        public long BankStatementCode { get; set; }
        public long Index { get; set; }
        public DateTime TrackingDate { get; set; }
        public string? TrackingCode { get; set; }
        public string? Summary { get; set; }
        public long Balance { get; set; }
        public long Debit { get; set; }
        public long Credit { get; set; }
        public string? Description { get; set; }
    }
}
