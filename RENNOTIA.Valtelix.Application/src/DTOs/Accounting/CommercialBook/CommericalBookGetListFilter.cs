/*
 * Extends FilterModel with a string date range and an optional integer State for listing
 * commercial books.
 */
using RENNOTIA.Valtelix.Application.Models;

namespace RENNOTIA.Valtelix.Application.DTOs.Accounting.CommercialBook;

public class CommericalBookGetListFilter : FilterModel
{
    public string FromDate { get; set; }
    public string ToDate { get; set; }
    public int? State { get; set; }
}
