using System.ComponentModel.DataAnnotations.Schema;

namespace RENNOTIA.Valtelix.Domain.Entities.Treasury.CashDeskAggregate
{
    /// <summary>
    /// A treasury cash desk, table Khz_Sandogh, with the users allowed to work with it
    /// (Trs_SandoghUsers). When IsAllUserCredit is set every user may use the desk.
    /// </summary>
    [Table("Khz_Sandogh")]
    public class CashDesk
    {
        /// <summary>
        /// A null code becomes 0, which tells the repository to take the next free code. A null
        /// user list gives a desk without users.
        /// </summary>
        public CashDesk(string name, long? detailAccountCode, long? chequeSubsidiaryAccountCode,
            long? bouncedChequeSubsidiaryAccountCode, long? cashSubsidiaryAccountCode,
            long? guaranteeSubsidiaryAccountCode, int typeCode, bool isAllUserCredit, bool isActive,
            string summary, IEnumerable<int> users, long? code)
        {
            Name = name;
            DetailAccountCode = detailAccountCode;
            ChequeSubsidiaryAccountCode = chequeSubsidiaryAccountCode;
            BouncedChequeSubsidiaryAccountCode = bouncedChequeSubsidiaryAccountCode;
            CashSubsidiaryAccountCode = cashSubsidiaryAccountCode;
            GuaranteeSubsidiaryAccountCode = guaranteeSubsidiaryAccountCode;
            TypeCode = typeCode;
            IsAllUserCredit = isAllUserCredit;
            IsActive = isActive;
            Summary = summary;
            Code = code ?? 0;
            Users = (users ?? Enumerable.Empty<int>()).Select(x => new CashDeskUser(x)).ToList();
        }

        public long Code { get; set; }
        public string Name { get; set; }
        public long? DetailAccountCode { get; set; }
        public long? ChequeSubsidiaryAccountCode { get; set; }
        public long? BouncedChequeSubsidiaryAccountCode { get; set; }
        public long? CashSubsidiaryAccountCode { get; set; }
        public long? GuaranteeSubsidiaryAccountCode { get; set; }
        public int TypeCode { get; set; }
        public bool IsAllUserCredit { get; set; }
        public bool IsActive { get; set; }
        public string Summary { get; set; }
        public List<CashDeskUser> Users { get; set; }
    }
}
