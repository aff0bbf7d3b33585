/*
 * Two view models holding CodeNameModel lists of stores and shopping centers. The pre-invoice one
 * also has two bool flags, both false unless set.
 */
using System.Collections.Generic;
using RENNOTIA.Valtelix.Application.Models;

namespace RENNOTIA.Valtelix.UI.Models;

public class PreInvoiceSelectionViewModel
{
    public IEnumerable<CodeNameModel> Stores { get; set; }
    public bool IsConfirmedBase { get; set; }
    public bool RialStoreAccess { get; set; }
}

public class ShopCashOpenCloseViewModel
{
    public IEnumerable<CodeNameModel> Stores { get; set; }
    public IEnumerable<CodeNameModel> ShoppingCenters { get; set; }
}
