/*
 * Fixed numeric codes for sale channels: takeaway, table service, delivery, digital menu and
 * website ordering.
 */
namespace RENNOTIA.Valtelix.Application.Constants;

public static class TechnicalCodeDescription
{
    public const int TakeawayTechCode = 472;
    public const int TableServiceTechCode = 751;
    public const int DeliveryTechCode = 752;
    public const int DigitalMenu = 753;
    public const int WebsiteOrdering = 754;
}
