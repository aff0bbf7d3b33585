/*
 * Input for one bank statement line. Code is nullable, and the tracking date arrives only as a
 * local string, unlike BankStatementItemDto, which also has a DateTime.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Accounting.BankStatement;

public class BankStatementItemParamDto
{
    public long? Code { get; set; }
        public long Index { get; set; }
        public string TrackingDateLocal { get; set; }
        public decimal Debit { get; set; }
        public decimal Credit { get; set; }
        public decimal Balance { get; set; }
        public string Summary { get; set; }
        public string TrackingCode { get; set; }
        public string Description { get; set; }
}
