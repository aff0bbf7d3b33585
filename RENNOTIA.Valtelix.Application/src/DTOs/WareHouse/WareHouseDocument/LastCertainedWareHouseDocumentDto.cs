/*
 * Number and date of a document, with two optional local-date strings, one of them sortable.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.WareHouse.WareHouseDocument;

public class LastCertainedWareHouseDocumentDto
{
    public long Number { get; set; }
    public DateTime Date { get; set; }
    public string? DateLocal { get; set; }
    public string? SortableDateLocal { get; set; }
}
