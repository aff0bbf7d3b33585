using System.ComponentModel.DataAnnotations.Schema;

namespace RENNOTIA.Valtelix.Domain.Entities.Treasury
{
    /// <summary>
    /// A card terminal: a row of table BANK whose ParentCode (BankAccountCode) names the bank
    /// account it pays into. It carries the accounting codes of that bank account, and Type is
    /// the terminal kind stored in PosType.
    /// </summary>
    [Table("BANK")]
    public class Pos
    {
        /// <summary>
        /// A null code becomes 0, which tells the repository to take the next free code.
        /// </summary>
        public Pos(string name, long bankAccountCode, string summary, int type, string portName, int? portSpeed,
            string serialNo, string terminalId, string acceptorId, string serverIp, bool isActive,
            long detailAccountCode, long cashSubsidiaryAccountCode, long payableChequeSubsidiaryAccountCode,
            long? floatingChequeSubsidiaryAccountCode, long? guaranteeSubsidiaryAccountCode, string address, long? code)
        {
            Name = name;
            BankAccountCode = bankAccountCode;
            Summary = summary;
            Type = type;
            PortName = portName;
            PortSpeed = portSpeed;
            SerialNo = serialNo;
            TerminalId = terminalId;
            AcceptorId = acceptorId;
            ServerIp = serverIp;
            IsActive = isActive;
            DetailAccountCode = detailAccountCode;
            CashSubsidiaryAccountCode = cashSubsidiaryAccountCode;
            PayableChequeSubsidiaryAccountCode = payableChequeSubsidiaryAccountCode;
            FloatingChequeSubsidiaryAccountCode = floatingChequeSubsidiaryAccountCode;
            GuaranteeSubsidiaryAccountCode = guaranteeSubsidiaryAccountCode;
            Address = address;
            Code = code ?? 0;
        }

        public long Code { get; set; }
        public string Name { get; set; }
        public long BankAccountCode { get; set; }
        public string Summary { get; set; }
        public string Address { get; set; }
        public int Type { get; set; }
        public string PortName { get; set; }
        public int? PortSpeed { get; set; }
        public string SerialNo { get; set; }
        public string TerminalId { get; set; }
        public string AcceptorId { get; set; }
        public string ServerIp { get; set; }
        public bool IsActive { get; set; }
        public long DetailAccountCode { get; set; }
        public long CashSubsidiaryAccountCode { get; set; }
        public long PayableChequeSubsidiaryAccountCode { get; set; }
        public long? FloatingChequeSubsidiaryAccountCode { get; set; }
        public long? GuaranteeSubsidiaryAccountCode { get; set; }
    }
}
