using System.ComponentModel.DataAnnotations.Schema;

namespace RENNOTIA.Valtelix.Domain.Entities.Restaurant.DigitalMenuAggregate;

/// <summary>
/// A short link to a digital menu, stored in ValtelixPlusExtDbApp.dbo.DigitalMenuShortLink. It
/// names the lock serial and database (server index and name) the menu is served from, and the
/// menu, hall and table it opens.
/// </summary>
[Table("DigitalMenuShortLink")]
public class DigitalMenuLink
{
    public int Id { get; set; }
    public string ShortUrl { get; set; } = null!;
    public string LockSerial { get; set; } = null!;
    public short Mode { get; set; }
    public short MenuCode { get; set; }
    public short? HallCode { get; set; }
    public short? TableCode { get; set; }
    public short DatabaseIndex { get; set; }
    public string DatabaseName { get; set; } = null!;

    public DigitalMenuLink()
    {
    }

    public DigitalMenuLink(string shortUrl, string lockSerial, short mode, short menuCode, short? hallCode,
        short? tableCode, short databaseIndex, string databaseName)
    {
        ShortUrl = shortUrl;
        LockSerial = lockSerial;
        Mode = mode;
        MenuCode = menuCode;
        HallCode = hallCode;
        TableCode = tableCode;
        DatabaseIndex = databaseIndex;
        DatabaseName = databaseName;
    }
}
