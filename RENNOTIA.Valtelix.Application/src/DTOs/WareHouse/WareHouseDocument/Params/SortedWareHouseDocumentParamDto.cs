/*
 * Query input made of a starting number, a from-date and optional document type codes, which are
 * null by default.
 */
using System;
using System.Collections.Generic;

namespace RENNOTIA.Valtelix.Application.DTOs.WareHouse.WareHouseDocument.Params;

public class SortedWareHouseDocumentParamDto
{
    public long StartNumber { get; set; }
    public DateTime FromDate { get; set; }
    public IEnumerable<int>? DocumentTypeCodes { get; set; } = null;
}
