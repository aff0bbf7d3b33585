using System.ComponentModel.DataAnnotations.Schema;

namespace RENNOTIA.Valtelix.Domain.Entities.General
{
    /// <summary>
    /// A fiscal year, stored in HS_SalMali; its short code is chosen by the user, not generated.
    /// </summary>
    [Table("HS_SalMali")]
    public class FiscalYear
    {
        public FiscalYear(short code, bool isActive, string name, DateTime fromDate, DateTime toDate)
        {
            Code = code;
            IsActive = isActive;
            Name = name;
            FromDate = fromDate;
            ToDate = toDate;
        }

        public short Code { get; set; }
        public bool IsActive { get; set; }
        /// <summary>
        /// Stored in Tozihat.
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Stored in Start_DateM; the local form goes to Start_Date.
        /// </summary>
        public DateTime FromDate { get; set; }
        /// <summary>
        /// Stored in End_DateM; the local form goes to End_Date.
        /// </summary>
        public DateTime ToDate { get; set; }
    }
}
