/*
 * Holds a string date range and an IsMarja flag that defaults to false.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Accounting.CommercialBook;
public class UnConfirmCheckDate
{
    public string FromDate { get; set; }
    public string ToDate { get; set; }
    public bool IsMarja { get; set; } = false;
}
