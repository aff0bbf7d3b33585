/*
 * Bundles one summary form with a sequence of long wage receipt codes.
 */
using System.Collections.Generic;

namespace RENNOTIA.Valtelix.Application.DTOs.Salary.SummaryForm;

public sealed class SummaryFormDetailDto
{
    public SummaryFormDto SummaryForm { get; set; }

    public IEnumerable<long> WageReceipts { get; set; }
}
