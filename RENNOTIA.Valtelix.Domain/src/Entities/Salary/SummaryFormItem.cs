/*
 * Records one wage receipt on a summary form: the receipt code, the person's name as text, the
 * receipt total and the workshop code. The constructor sets all four once, with no checks.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace RENNOTIA.Valtelix.Domain.Entities.Salary
{
    /// <summary>
    /// One wage receipt on a summary form, stored in Hd_SummeryDetail.
    /// </summary>
    [Table("Hd_SummeryDetail")]
    public class SummaryFormItem
    {
        public SummaryFormItem(long wageReceiptCode, string personnelName, decimal totalAmount, long workshopCode)
        {
            WageReceiptCode = wageReceiptCode;
            PersonnelName = personnelName;
            TotalAmount = totalAmount;
            WorkshopCode = workshopCode;
        }

        public long WageReceiptCode { get; set; }
        public string PersonnelName { get; set; }
        public decimal TotalAmount { get; set; }
        public long WorkshopCode { get; set; }
    }
}
