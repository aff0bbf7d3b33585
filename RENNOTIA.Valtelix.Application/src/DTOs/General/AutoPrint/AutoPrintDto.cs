/*
 * Auto-print definition: location codes, report code, printer, copy count and notes, plus a list
 * of user codes.
 */
using System.Dynamic;


namespace RENNOTIA.Valtelix.Application.DTOs.General.AutoPrint;

public class AutoPrintDto
{
    public long Code { get; set; }
    public string? Name { get; set; }
    public int? PrintType { get; set; }
    public int? InventoryCode { get; set; }
    public int? HallCode { get; set; }
    public int? SaleModelCode { get; set; }
    public string ReportCode { get; set; } = null!;
    public string? PrinterName { get; set; }
    public int? PrintCount { get; set; }
    public string? Tozihat { get; set; }

    /// <summary>
    /// Starts as an empty list, so codes can be added without a null check.
    /// </summary>
    public List<int> Users { get; set; } = new List<int>();
}
