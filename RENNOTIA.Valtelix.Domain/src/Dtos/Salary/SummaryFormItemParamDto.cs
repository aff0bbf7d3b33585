namespace RENNOTIA.Valtelix.Domain.Dtos
{
    /// <summary>
    /// One wage receipt placed on a summary form, with the name and total copied from the receipt.
    /// </summary>
    public class SummaryFormItemParamDto
    {
        public long WageReceiptCode { get; set; }
        public string PersonnelName { get; set; }
        public decimal TotalAmount { get; set; }
        public long WorkshopCode { get; set; }
    }
}
