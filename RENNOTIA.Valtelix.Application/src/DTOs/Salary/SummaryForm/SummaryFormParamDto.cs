/*
 * Input for a summary form, with year and month as separate ints, a list of wage receipt codes,
 * and optional type, treaty row and workshop.
 */
using System;
using System.Collections.Generic;

namespace RENNOTIA.Valtelix.Application.DTOs.Salary.SummaryForm;

public class SummaryFormParamDto
{
    public string Name { get; set; }

    public int Year { get; set; }

    public int Month { get; set; }

    public string Summary { get; set; }

    public byte? Type { get; set; }

    public long? TreatyRowCode { get; set; }

    public long? WorkshopCode { get; set; }

    public IEnumerable<long> WageReceiptCodes { get; set; }
}
