/*
 * Carries the total price of one warehouse document type for an order, along with the account
 * codes for inventory, prime cost, the store and the correspondents.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Production.Order
{
    public class OrderWareHouseDocumentItemDto
    {
        public long OrderNumber { get; set; }
        public string DocumentTypeName { get; set; }
        public decimal SumPrice { get; set; }
        public long? InventorySubsidiaryAccountCode { get; set; }
        public long? PrimeCostSubsidiaryAccountCode { get; set; }
        public long? PrimeCostDetailAccountCode { get; set; }
        /// <summary>
        /// CorrespondentDetailAccount is required, while Correspondent2DetailAccount and the other
        /// codes are nullable.
        /// </summary>
        public long CorrespondentDetailAccount { get; set; }
        public long? StoreDetailAccountCode { get; set; }
        public long? Correspondent2DetailAccount { get; set; }
    }
}
