using System.ComponentModel.DataAnnotations.Schema;
using Utils;

namespace RENNOTIA.Valtelix.Domain.Entities.Production.ForecastAggregate
{
    /// <summary>
    /// A standard (forecast) production card, stored in Tl_KartStd: a production request made by
    /// a formula in a store. Each date is kept twice: as a DateTime and as the local date text (the
    /// Fa properties). A missing code is stored as zero so the repository generates the next one.
    /// </summary>
    [Table("Tl_KartStd")]
    public class Forecast
    {
        public Forecast(long requestCode, long formulaSerial, string name, long productCode, long? productPropertyCode,
            long unitCode, decimal qty, long storeCode, string trackingCode, DateTime? trackingDate, DateTime regDate,
            string summary, short fiscalYear, long? code)
        {
            RequestCode = requestCode;
            FormulaSerial = formulaSerial;
            Name = name;
            ProductCode = productCode;
            ProductPropertyCode = productPropertyCode;
            UnitCode = unitCode;
            Qty = qty;
            StoreCode = storeCode;
            TrackingCode = trackingCode;
            TrackingDate = trackingDate;
            RegDate = regDate;
            Summary = summary;
            FiscalYear = fiscalYear;
            Code = code ?? 0;
        }

        public long Code { get; set; }
        public short FiscalYear { get; set; }
        public long RequestCode { get; set; }
        public long FormulaSerial { get; set; }
        public string Name { get; set; }
        public long StoreCode { get; set; }
        public long ProductCode { get; set; }
        public long? ProductPropertyCode { get; set; }
        public long UnitCode { get; set; }
        public decimal Qty { get; set; }
        public DateTime RegDate { get; set; }
        public string RegDateFa => RegDate.GetSystemDate();
        public string TrackingCode { get; set; }
        public DateTime? TrackingDate { get; set; }
        public string? TrackingDateFa => TrackingDate?.GetSystemDate();
        public string Summary { get; set; }
    }
}
