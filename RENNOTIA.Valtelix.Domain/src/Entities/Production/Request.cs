using System.ComponentModel.DataAnnotations.Schema;
using Utils;

namespace RENNOTIA.Valtelix.Domain.Entities.Production
{
    /// <summary>
    /// A production request of a customer, stored in Tl_DarkhastTolid. Each date is kept twice:
    /// as a DateTime and as the local date text (the Fa properties). A missing code is stored as
    /// zero so the repository generates the next one.
    /// </summary>
    [Table("Tl_DarkhastTolid")]
    public class Request
    {
        public Request(string productName, long productCode, long? productPropertyCode, long unitCode,
            long? correspondentCode, decimal qty, string summary, string trackingCode, DateTime? trackingDate,
            DateTime? requiredDate, DateTime? regDate, long? code = null)
        {
            ProductName = productName;
            ProductCode = productCode;
            ProductPropertyCode = productPropertyCode;
            UnitCode = unitCode;
            CorrespondentCode = correspondentCode;
            Qty = qty;
            Summary = summary;
            TrackingCode = trackingCode;
            TrackingDate = trackingDate;
            RequiredDate = requiredDate;
            RegDate = regDate;
            Code = code ?? 0;
        }

        public long Code { get; set; }
        public string ProductName { get; set; }
        public long ProductCode { get; set; }
        public long? ProductPropertyCode { get; set; }
        public long UnitCode { get; set; }
        public long? CorrespondentCode { get; set; }
        public decimal Qty { get; set; }
        public string Summary { get; set; }
        public string TrackingCode { get; set; }
        public DateTime? TrackingDate { get; set; }
        public string? TrackingDateFa => TrackingDate?.GetSystemDate();
        public DateTime? RequiredDate { get; set; }
        public string? RequiredDateFa => RequiredDate?.GetSystemDate();

        /// <summary>
        /// Written on insert only.
        /// </summary>
        public DateTime? RegDate { get; set; }
        public string? RegDateFa => RegDate?.GetSystemDate();
    }
}
