using System.ComponentModel.DataAnnotations.Schema;

namespace RENNOTIA.Valtelix.Domain.Entities.Salary
{
    /// <summary>
    /// One work log entry of a person for a year-month and a performance type: minutes, hours and
    /// days worked, or an amount. A missing code is stored as zero for a new entry.
    /// </summary>
    [Table("PersonnelPerformance")]
    public class PersonnelPerformance
    {
        public PersonnelPerformance(long personnelCode, long workshopCode, int yearMonth, short type,
            short? minute, short? hour, short? day, decimal? amount, long? treatyRowCode, long? code = null)
        {
            PersonnelCode = personnelCode;
            WorkshopCode = workshopCode;
            YearMonth = yearMonth;
            Type = type;
            Minute = minute;
            Hour = hour;
            Day = day;
            Amount = amount;
            TreatyRowCode = treatyRowCode;
            Code = code ?? 0;
        }

        public long Code { get; set; }
        public long PersonnelCode { get; set; }
        public long WorkshopCode { get; set; }
        public long? TreatyRowCode { get; set; }
        public int YearMonth { get; set; }
        public short Type { get; set; }
        public short? Minute { get; set; }
        public short? Hour { get; set; }
        public short? Day { get; set; }
        public decimal? Amount { get; set; }
    }
}
