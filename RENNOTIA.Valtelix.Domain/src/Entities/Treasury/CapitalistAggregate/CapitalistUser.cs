using System.ComponentModel.DataAnnotations.Schema;

namespace RENNOTIA.Valtelix.Domain.Entities.Treasury.CapitalistAggregate
{
    /// <summary>
    /// A user allowed to work with a capitalist, table Khz_TankhahUser.
    /// </summary>
    [Table("Khz_TankhahUser")]
    public class CapitalistUser
    {
        public CapitalistUser(int userCode)
        {
            UserCode = userCode;
        }

        public int UserCode { get; set; }
    }
}
