/*
 * Report view models that each carry a RialStoreAccess flag. Hybrid browsing adds a year list and
 * a fiscal-year change flag, and tracking adds one product.
 */
using System.Collections.Generic;
using RENNOTIA.Valtelix.Application.Models;

namespace RENNOTIA.Valtelix.UI.Models;

public class StoreReportHybridBrowsing
{
    public bool RialStoreAccess { get; set; }
    public List<YearModel> YearList { get; set; }
    public bool ChangeCurrentFiscalYearAccess { get; set; }
}

public class StoreReportTurnoverViewModel
{
    public bool RialStoreAccess { get; set; }
}

public class InOutListViewModel
{
    public bool RialStoreAccess { get; set; }
}

public class TrackingViewModel
{
    public bool RialStoreAccess { get; set; }
    public ProductModel Product { get; set; }
}
