using System.ComponentModel.DataAnnotations.Schema;
using RENNOTIA.Valtelix.Domain.Dtos;

namespace RENNOTIA.Valtelix.Domain.Entities.Salary
{
    /// <summary>
    /// A monthly summary form of wage receipts, stored in Hd_Summery with its receipts in
    /// Hd_SummeryDetail. Code is zero for a new form; the database numbers it.
    /// </summary>
    [Table("Hd_Summery")]
    public class SummaryForm
    {
        public SummaryForm(string name, int yearMonth, string summary, byte? type, long? treatyRowCode,
            long? workshopCode, IEnumerable<SummaryFormItemParamDto> items, long code = 0)
        {
            Name = name;
            YearMonth = yearMonth;
            Summary = summary;
            Type = type;
            TreatyRowCode = treatyRowCode;
            WorkshopCode = workshopCode;
            Code = code;
            Items = items
                .Select(x => new SummaryFormItem(x.WageReceiptCode, x.PersonnelName, x.TotalAmount, x.WorkshopCode))
                .ToList();
        }

        public long Code { get; set; }
        public string Name { get; set; }
        public int YearMonth { get; set; }
        public string Summary { get; set; }
        public byte? Type { get; set; }
        public long? TreatyRowCode { get; set; }
        public long? WorkshopCode { get; set; }
        public List<SummaryFormItem> Items { get; set; }
    }
}
