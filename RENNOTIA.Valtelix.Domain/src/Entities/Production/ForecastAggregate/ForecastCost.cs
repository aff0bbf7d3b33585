using System.ComponentModel.DataAnnotations.Schema;

namespace RENNOTIA.Valtelix.Domain.Entities.Production.ForecastAggregate
{
    /// <summary>
    /// One direct cost line of a forecast card, stored in Tl_HazineKhadamatKartStd; Index is its
    /// row number on the card. A new line has code zero, which the repository replaces.
    /// </summary>
    [Table("Tl_HazineKhadamatKartStd")]
    public class ForecastCost
    {
        public ForecastCost(long forecastCode, long costTypeCode, decimal amount, string summary, int index)
        {
            ForecastCode = forecastCode;
            CostTypeCode = costTypeCode;
            Amount = amount;
            Summary = summary;
            Index = index;
        }

        public long Code { get; set; }
        public int Index { get; set; }
        public long ForecastCode { get; set; }
        public long CostTypeCode { get; set; }
        public decimal Amount { get; set; }
        public string Summary { get; set; }
    }
}
