using System.ComponentModel.DataAnnotations.Schema;

namespace RENNOTIA.Valtelix.Domain.Entities.Store.StoreAggregate;

/// <summary>
/// A user allowed to work with a warehouse, stored in An_linkUserAnbar.
/// </summary>
[Table("An_linkUserAnbar")]
public class StoreUser
{
    public int UserCode { get; set; }
    public long StoreCode { get; set; }

    public StoreUser()
    {
    }

    public StoreUser(int userCode, long storeCode)
    {
        UserCode = userCode;
        StoreCode = storeCode;
    }
}
