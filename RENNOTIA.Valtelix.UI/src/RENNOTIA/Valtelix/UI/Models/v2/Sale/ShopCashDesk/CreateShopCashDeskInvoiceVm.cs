/*
 * Holds an optional correspondent code, phone and description plus settlement items, whose class
 * SettlementItemVm declares no members.
 */
namespace RENNOTIA.Valtelix.UI.Models.v2.Sale.ShopCashDesk;

public class CreateShopCashDeskInvoiceVm
{
    public long? CorrespondentCode { get; set; }

    public string? CorrespondentPhoneNo { get; set; }

    public string? CorrespondentDesc { get; set; }

    public IEnumerable<SettlementItemVm>? SettlementItems { get; set; }

}
public class SettlementItemVm
{

}
