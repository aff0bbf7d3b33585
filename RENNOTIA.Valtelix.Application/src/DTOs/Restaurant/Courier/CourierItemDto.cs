/*
 * Summarises a courier for a list: delivered order count, remaining, net and settled amounts, the
 * unsettled cap, and a thumbnail image as raw bytes.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Restaurant.Courier
{
    public class CourierItemDto
    {
        public long Code { get; set; }
        public string Name { get; set; }
        public int DeliveredOrderCount { get; set; }
        public decimal RemainedAmount { get; set; }
        public decimal SumNetPrice { get; set; }
        public decimal SumSettleAmount { get; set; }
        /// <summary>
        /// Non-nullable here, unlike CourierDto.MaxUnsettledAmount.
        /// </summary>
        public decimal MaxUnsettledAmount { get; set; }
        public byte[] PicThumb { get; set; }
    }
}
