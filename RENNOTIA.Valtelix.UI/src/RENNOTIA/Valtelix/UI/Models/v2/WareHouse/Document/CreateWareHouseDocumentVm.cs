/*
 * Extends FactorHeaderBaseVm with a warehouse document header (store, correspondent, optional
 * second correspondent and target store, currency and delivery address) and two line lists:
 * WareHouseDocumentItemVm product lines and InvoiceTrsItemVm entries taken from the sale invoice
 * models. StoreCode and CorrespondentCode are plain longs, while the other codes are nullable.
 */
using RENNOTIA.Valtelix.UI.Models.v2.Base;
using RENNOTIA.Valtelix.UI.Models.v2.Sale.Invoice;

namespace RENNOTIA.Valtelix.UI.Models.v2.WareHouse.Document;

public class CreateWareHouseDocumentVm : FactorHeaderBaseVm
{
    public bool IsNumeral { get; set; }
    public long? ReferenceCode { get; set; }
    public long StoreCode { get; set; }
    public long CorrespondentCode { get; set; }
    public long? Correspondent2Code { get; set; }
    public string ProductDeliveryAddress { get; set; }

    public string Summary { get; set; }
    public long? CurrencyTypeCode { get; set; }
    public decimal? CurrencyRate { get; set; }
    public string CorrespondentName { get; set; }
    public string CorrespondentPhoneNo { get; set; }
    public long? ToStoreCode { get; set; }

    public IEnumerable<WareHouseDocumentItemVm> Items { get; set; }
    public IEnumerable<InvoiceTrsItemVm> TrsItems { get; set; }
}
