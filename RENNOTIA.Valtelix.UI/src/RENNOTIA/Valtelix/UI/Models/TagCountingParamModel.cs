/*
 * Carries store counting input: per-tag rows with optional first and second counts, product and
 * property, batched under one store handling code. A separate type pairs a result with a sale
 * document.
 */
using RENNOTIA.Valtelix.Application.Features.Sale;

namespace RENNOTIA.Valtelix.UI.Models;
public class TagCountingParamModel
{
    public long? TagId { get; set; }
    public decimal? FirstCounting { get; set; }
    public decimal? SecondCounting { get; set; }
    public long? ProductCode { get; set; }
    public long? ProductPropertyCode { get; set; }
}

public class TagCountingListParamModel
{
    public List<TagCountingParamModel> TagCountingList { get; set; }

    public long StoreHandlingCode { get; set; }
}


public class CalculateStoreConflictDocumentModel
{
    public ResultModel Result { get; set; }
    public SaleDocumentModel Document { get; set; }
}
