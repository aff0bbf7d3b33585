using System.ComponentModel.DataAnnotations.Schema;

namespace RENNOTIA.Valtelix.Domain.Entities.General.CorrespondentGroupAggregate
{
    /// <summary>
    /// A group of correspondents, stored in Th_TarafHGroups, with the users allowed to work with it
    /// (Th_LinkTarafHGroupsUser). A code of zero or less is a new group whose code the insert
    /// assigns.
    /// </summary>
    [Table("Th_TarafHGroups")]
    public class CorrespondentGroup
    {
        public CorrespondentGroup(string name, string? summary, bool? isAllUserCredit, IEnumerable<int>? users,
            long? code = null)
        {
            Name = name;
            Summary = summary;
            IsAllUserCredit = isAllUserCredit;
            Code = code ?? 0;
            Users = users?.Select(userCode => new CorrespondentGroupUser(userCode)).ToList()
                ?? new List<CorrespondentGroupUser>();
        }

        public long Code { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// Stored in Tozihat.
        /// </summary>
        public string? Summary { get; set; }
        /// <summary>
        /// When set, every user may work with the group, whatever Users holds.
        /// </summary>
        public bool? IsAllUserCredit { get; set; }
        public List<CorrespondentGroupUser> Users { get; set; }
    }
}
