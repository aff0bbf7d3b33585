
/*
 * Document families keyed by numeric code; members are not listed in value order.
 */
namespace RENNOTIA.Valtelix.Application.Enums.WareHouse
{
    public enum DocumentTypeParent
    {
        Sale = 1,
        Purchase = 2,
        ReturnSale = 10,
        ReturnPurchase = 13,
        PreInvoice = 20,
        WareHouseTransferIn = 15,
        WareHouseTransferOut = 14,
        TaxPayersCancel = 24,
        TaxPayersCorrection = 25,
        TaxPayersSaleCancel = 26,
        TaxPayersReturnPurchaseCancel = 29,
        Production = 11,
        /// <summary>
        /// Shares the value 15 with WareHouseTransferIn, so both names stand for one value.
        /// </summary>
        TransferStoreIn = 15

    }
}
