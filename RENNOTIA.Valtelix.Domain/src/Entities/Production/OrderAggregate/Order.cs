using System.ComponentModel.DataAnnotations.Schema;
using Utils;

namespace RENNOTIA.Valtelix.Domain.Entities.Production.OrderAggregate
{
    /// <summary>
    /// A production order card, stored in Tl_SefareshTolid and keyed by Serial; Number is the card
    /// number shown to the user. A Serial or Number of zero asks the repository for the next one. A
    /// new card starts uncertified. Each date is kept twice: as a DateTime and as the local date text
    /// (the Fa properties).
    /// </summary>
    [Table("Tl_SefareshTolid")]
    public class Order
    {
        /// <summary>
        /// A new card, made by hand, from a forecast card (forecastCode) or from store documents.
        /// </summary>
        public Order(long number, string name, long productCode, long? productPropertyCode, decimal qty, long unitCode,
            string? summary, string? trackingCode, DateTime? trackingDate, DateTime regDate, short fiscalYear,
            long? forecastCode, long? requestCode, long? storeCode, long? customerCode)
        {
            Number = number;
            Name = name;
            ProductCode = productCode;
            ProductPropertyCode = productPropertyCode;
            Qty = qty;
            UnitCode = unitCode;
            Summary = summary;
            TrackingCode = trackingCode;
            TrackingDate = trackingDate;
            RegDate = regDate;
            FiscalYear = fiscalYear;
            ForecastCode = forecastCode;
            RequestCode = requestCode;
            StoreCode = storeCode;
            CustomerCode = customerCode;
            IsCertained = false;
        }

        /// <summary>
        /// An existing card, given by serial, whose editable fields are rewritten.
        /// </summary>
        public Order(long number, string name, decimal qty, string? trackingCode, DateTime? trackingDate,
            string? summary, long serial, DateTime regDate)
        {
            Number = number;
            Name = name;
            Qty = qty;
            TrackingCode = trackingCode;
            TrackingDate = trackingDate;
            Summary = summary;
            Serial = serial;
            RegDate = regDate;
        }

        public long Serial { get; set; }
        public long Number { get; set; }
        public short FiscalYear { get; set; }
        public long? RequestCode { get; set; }
        public long? ForecastCode { get; set; }
        public string Name { get; set; }
        public long? StoreCode { get; set; }
        public long ProductCode { get; set; }
        public long? ProductPropertyCode { get; set; }
        public long UnitCode { get; set; }
        public decimal Qty { get; set; }
        public DateTime RegDate { get; set; }
        public string RegDateFa => RegDate.GetSystemDate();
        public string? TrackingCode { get; set; }
        public DateTime? TrackingDate { get; set; }
        public string? TrackingDateFa => TrackingDate?.GetSystemDate();
        public string? Summary { get; set; }
        public bool IsCertained { get; set; }
        public long? CustomerCode { get; set; }
    }
}
