using System.ComponentModel.DataAnnotations.Schema;

namespace RENNOTIA.Valtelix.Domain.Entities.Treasury.CashDeskAggregate
{
    /// <summary>
    /// A user allowed to work with a cash desk, table Trs_SandoghUsers.
    /// </summary>
    [Table("Trs_SandoghUsers")]
    public class CashDeskUser
    {
        public CashDeskUser(int userCode)
        {
            UserCode = userCode;
        }

        public int UserCode { get; set; }
    }
}
