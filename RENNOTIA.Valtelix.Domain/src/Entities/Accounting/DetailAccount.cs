using System.ComponentModel.DataAnnotations.Schema;

namespace RENNOTIA.Valtelix.Domain.Entities.Accounting
{
    /// <summary>
    /// A detail account (تفصیلی), stored in table TblTafzili under its group (CodeMoain). MaxDebit
    /// and MaxCredit are its debit and credit limits (EtebarBD, EtebarBs); the insert writes Id and
    /// Code back.
    /// </summary>
    [Table("TblTafzili")]
    public class DetailAccount
    {
        public long Id { get; set; }
        public long Code { get; set; }
        public string? Name { get; set; }
        public string? LatinName { get; set; }
        public long GroupCode { get; set; }
        public long? BranchCode { get; set; }
        public decimal? MaxDebit { get; set; }
        public decimal? MaxCredit { get; set; }
        public long CurrencyTypeCode { get; set; }
    }
}
