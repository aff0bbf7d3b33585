/*
 * Holds a digital menu link record: an id, a short URL, a lock serial, a database name and
 * optional mode, menu, hall, table and database index values.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Restaurant.DigitalMenu
{
    public class DigitalMenuLinkDto
    {
        public int Id { get; set; }
        public string ShortUrl { get; set; }
        public string LockSerial { get; set; }
        /// <summary>
        /// These short codes are all nullable, so a link may leave any of them unset.
        /// </summary>
        public short? Mode { get; set; }
        public short? MenuCode { get; set; }
        public short? HallCode { get; set; }
        public short? TableCode { get; set; }
        public short? DatabaseIndex { get; set; }
        public string DatabaseName { get; set; }
    }
}
