using System.ComponentModel.DataAnnotations.Schema;

namespace RENNOTIA.Valtelix.Domain.Entities.Salary
{
    /// <summary>
    /// A wage receipt, stored in Hd_WageRecipt. A new receipt is calculated by the database from
    /// its ruling, year-month and workshop; an existing one only takes its calculated tax back.
    /// </summary>
    [Table("Hd_WageRecipt")]
    public class WageReceipt
    {
        /// <summary>
        /// A new receipt to calculate. TypeCode 1 is the ordinary monthly receipt, the only kind
        /// these callers create.
        /// </summary>
        public WageReceipt(int yearMonth, long wageRulingCode, long workshopCode)
        {
            YearMonth = yearMonth;
            WageRulingCode = wageRulingCode;
            WorkshopCode = workshopCode;
            TypeCode = 1;
        }

        /// <summary>
        /// An existing receipt whose calculated tax is written back.
        /// </summary>
        public WageReceipt(long code, decimal calculatedTaxAmount)
        {
            Code = code;
            CalculatedTaxAmount = calculatedTaxAmount;
        }

        public long Code { get; set; }
        public int YearMonth { get; set; }
        public long WageRulingCode { get; set; }
        public long WorkshopCode { get; set; }
        public byte TypeCode { get; set; }
        public decimal CalculatedTaxAmount { get; set; }
    }
}
