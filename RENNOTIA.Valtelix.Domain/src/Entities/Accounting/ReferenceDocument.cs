using System.ComponentModel.DataAnnotations.Schema;
using RENNOTIA.Valtelix.Domain.Enums;
using Utils;

namespace RENNOTIA.Valtelix.Domain.Entities.Accounting
{
    /// <summary>
    /// A reference document (سند مرجع) that groups accounting documents, stored in table
    /// Hs_sanadMarja. Code, number and daily code of 0 are generated on insert; the dates are
    /// stored both as dates and as Persian date text.
    /// </summary>
    [Table("Hs_sanadMarja")]
    public class ReferenceDocument
    {
        public ReferenceDocument(short fiscalYear, DateTime date, int type, string? summary, SystemModule issuerSystem)
        {
            FiscalYear = fiscalYear;
            Date = date;
            RegDate = DateTime.Now;
            Type = type;
            Summary = summary;
            IssuerSystem = issuerSystem;
        }

        public long Code { get; set; }
        public long Number { get; set; }
        public long DailyCode { get; set; }
        public short FiscalYear { get; set; }
        public string? Summary { get; set; }
        public DateTime Date { get; set; }
        public DateTime RegDate { get; set; }
        public string DateFa => Date.GetPersianDate();
        public string RegDateFa => RegDate.GetPersianDate();
        public int Type { get; set; }
        public bool IsConfirmed { get; set; }
        public SystemModule IssuerSystem { get; set; }
    }
}
