/*
 * Describes one cost posted against an order. It has the cost type by code and name, a decimal
 * amount and a summary.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Production.Order
{
    public class OrderCostDto
    {
        public long Code { get; set; }
        public long OrderSerial { get; set; }
        public long OrderNumber { get; set; }
        public long CostTypeCode { get; set; }
        public string CostTypeName { get; set; }
        public decimal Amount { get; set; }
        public string Summary { get; set; }
        /// <summary>
        /// These four cost-type account codes and the store detail account code are all nullable,
        /// so a cost type may lack any of them.
        /// </summary>
        public long? CostTypeSubsidiaryAccountCode { get; set; }
        public long? CostTypeDetailAccountCode { get; set; }
        public long? CostTypeCostCenterAccountCode { get; set; }
        public long? CostTypeProjectAccountCode { get; set; }
        public long? StoreDetailAccountCode { get; set; }
    }
}
