/*
 * One warehouse document row that carries its current Number alongside a NewNumber, plus serial,
 * date, local date, time, fiscal year, summary and an optional accounting document number.
 */
using System;

namespace RENNOTIA.Valtelix.Application.DTOs.WareHouse.WareHouseDocument;

public class SortedWareHouseDocument
{
    public long Serial { get; set; }
    public long Number { get; set; }
    public long NewNumber { get; set; }
    public DateTime Date { get; set; }
    public string? DateLocal { get; set; }
    public string? Time { get; set; }
    public short FiscalYear { get; set; }
    public string? Summary { get; set; }

    public long? AccDocumentNumber { get; set; }
}
