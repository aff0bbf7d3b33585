using System.ComponentModel.DataAnnotations.Schema;

namespace RENNOTIA.Valtelix.Domain.Entities.General.CorrespondentGroupAggregate
{
    /// <summary>
    /// A user linked to a correspondent group (Th_LinkTarafHGroupsUser.CodeUser).
    /// </summary>
    [Table("Th_LinkTarafHGroupsUser")]
    public class CorrespondentGroupUser
    {
        public CorrespondentGroupUser(int userCode)
        {
            UserCode = userCode;
        }

        public int UserCode { get; set; }
    }
}
