using System.ComponentModel.DataAnnotations.Schema;

namespace RENNOTIA.Valtelix.Domain.Entities.General.UserAggregate
{
    /// <summary>
    /// A role given to a user (Gn_RolsUsers.CodeRols).
    /// </summary>
    [Table("Gn_RolsUsers")]
    public class UserRole
    {
        public UserRole(long roleCode)
        {
            RoleCode = roleCode;
        }

        public long RoleCode { get; set; }
    }
}
