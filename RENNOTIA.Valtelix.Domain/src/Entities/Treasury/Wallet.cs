using System.ComponentModel.DataAnnotations.Schema;

namespace RENNOTIA.Valtelix.Domain.Entities.Treasury
{
    /// <summary>
    /// A wallet tied to one bank account. Its provider key is not part of the entity: it is set
    /// and cleared on its own through the repository's UpdateKeyAsync.
    /// </summary>
    public class Wallet
    {
        /// <summary>
        /// A null code becomes 0 and marks a new wallet.
        /// </summary>
        public Wallet(string name, long bankAccountCode, int type, string mobileNo, string summary, long? code,
            bool isActive = true)
        {
            Name = name;
            BankAccountCode = bankAccountCode;
            Type = type;
            MobileNo = mobileNo;
            Summary = summary;
            Code = code ?? 0;
            IsActive = isActive;
        }

        public long Code { get; set; }
        public string Name { get; set; }
        public long BankAccountCode { get; set; }
        public int Type { get; set; }
        public string MobileNo { get; set; }
        public string Summary { get; set; }
        public bool IsActive { get; set; }
    }
}
