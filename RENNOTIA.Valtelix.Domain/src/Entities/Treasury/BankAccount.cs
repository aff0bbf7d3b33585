using System.ComponentModel.DataAnnotations.Schema;

namespace RENNOTIA.Valtelix.Domain.Entities.Treasury
{
    /// <summary>
    /// A bank account, a row of table BANK without a ParentCode (rows with one are card
    /// terminals, see Pos). The port, terminal and server fields belong to terminals and stay
    /// empty on a bank account; the insert writes them as given.
    /// </summary>
    [Table("BANK")]
    public class BankAccount
    {
        /// <summary>
        /// A null code becomes 0, which tells the repository to take the next free code.
        /// </summary>
        public BankAccount(string name, long detailAccountCode, long cashSubsidiaryAccountCode,
            long payableChequeSubsidiaryAccountCode, long floatingChequeSubsidiaryAccountCode,
            long? guaranteeSubsidiaryAccountCode, string address, string summary, long? code, bool isActive)
        {
            Name = name;
            DetailAccountCode = detailAccountCode;
            CashSubsidiaryAccountCode = cashSubsidiaryAccountCode;
            PayableChequeSubsidiaryAccountCode = payableChequeSubsidiaryAccountCode;
            FloatingChequeSubsidiaryAccountCode = floatingChequeSubsidiaryAccountCode;
            GuaranteeSubsidiaryAccountCode = guaranteeSubsidiaryAccountCode;
            Address = address;
            Summary = summary;
            Code = code ?? 0;
            IsActive = isActive;
        }

        public long Code { get; set; }
        public string Name { get; set; }
        public string Address { get; set; }
        public string Summary { get; set; }
        public bool IsActive { get; set; }
        public long DetailAccountCode { get; set; }
        public long CashSubsidiaryAccountCode { get; set; }
        public long FloatingChequeSubsidiaryAccountCode { get; set; }
        public long PayableChequeSubsidiaryAccountCode { get; set; }
        public long? GuaranteeSubsidiaryAccountCode { get; set; }

        /// <summary>
        /// Parent bank code; null for a bank account.
        /// </summary>
        public long? BankCode { get; set; }
        public string PortName { get; set; }
        public int? PortSpeed { get; set; }
        public string SerialNo { get; set; }
        public string TerminalId { get; set; }
        public string AcceptorId { get; set; }
        public string ServerIp { get; set; }
    }
}
