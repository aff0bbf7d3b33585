using System.ComponentModel.DataAnnotations.Schema;
using RENNOTIA.Valtelix.Domain.ValueObjects;

namespace RENNOTIA.Valtelix.Domain.Entities.Treasury.CapitalistAggregate
{
    /// <summary>
    /// A capitalist (fund holder, "tankhah dar"), table KHZ_Tankhahdar: a correspondent of a given
    /// type with the account its fund documents post to, and the users allowed to work with it
    /// (Khz_TankhahUser). The account's detail level is the correspondent's own, so only the
    /// subsidiary, cost center and project codes are kept.
    /// </summary>
    [Table("KHZ_Tankhahdar")]
    public class Capitalist
    {
        /// <summary>
        /// A null code becomes 0, which tells the repository to take the next free code. A null
        /// user list gives a capitalist without users.
        /// </summary>
        public Capitalist(string name, long correspondentCode, long typeCode, long subsidiaryAccountCode,
            long? costCenterAccountCode, long? projectAccountCode, string summary, IEnumerable<int> users,
            long? code, bool isActive)
        {
            Name = name;
            CorrespondentCode = correspondentCode;
            TypeCode = typeCode;
            Account = new Account(subsidiaryAccountCode, null, costCenterAccountCode, projectAccountCode);
            Summary = summary;
            Users = (users ?? Enumerable.Empty<int>()).Select(x => new CapitalistUser(x)).ToList();
            Code = code ?? 0;
            IsActive = isActive;
        }

        public long Code { get; set; }
        public string Name { get; set; }
        public long CorrespondentCode { get; set; }
        public long TypeCode { get; set; }
        public Account Account { get; set; }
        public string Summary { get; set; }
        public bool IsActive { get; set; }
        public List<CapitalistUser> Users { get; set; }
    }
}
