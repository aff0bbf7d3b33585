/*
 * Summary form as read back, where each optional reference (type, treaty row, workshop) pairs a
 * nullable code with a display name.
 */
using System;

namespace RENNOTIA.Valtelix.Application.DTOs.Salary.SummaryForm;

public class SummaryFormDto
{
    public long Code { get; set; }

    public string Name { get; set; }

    public long ReceiptCount { get; set; }

    public short? FiscalYear { get; set; }

    public long? AccDocumentNumber { get; set; }

    public byte? Type { get; set; }
    public string TypeName { get; set; }

    public string Summary { get; set; }

    /// <summary>
    /// Year and month packed into one int, where the parameter shape takes them as two separate
    /// ints.
    /// </summary>
    public int YearMonth { get; set; }

    public long? TreatyRowCode { get; set; }
    public string TreatyRowName { get; set; }

    public long? WorkshopCode { get; set; }
    public string WorkshopName { get; set; }
}
