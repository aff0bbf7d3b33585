using System.ComponentModel.DataAnnotations.Schema;
using Utils;

namespace RENNOTIA.Valtelix.Domain.Entities.Salary
{
    /// <summary>
    /// A table of income tax brackets valid for a span of year-months, stored in Hd_TaxRates with
    /// its brackets in Hd_TaxRatesDetail.
    /// </summary>
    [Table("Hd_TaxRates")]
    public class TaxRate
    {
        private readonly List<TaxRateDetail> _details = new();

        /// <summary>
        /// RegDateLocal is today's system date; it is written on insert only. A new table has code
        /// zero, and the repository numbers it.
        /// </summary>
        public TaxRate(string summary, int endYearMonth, int startYearMonth, int code = 0)
        {
            Summary = summary;
            EndYearMonth = endYearMonth;
            StartYearMonth = startYearMonth;
            Code = code;
            RegDateLocal = DateTime.Now.GetSystemDate();
        }

        public int Code { get; set; }
        public string RegDateLocal { get; set; }
        public int StartYearMonth { get; set; }
        public int EndYearMonth { get; set; }
        public string Summary { get; set; }

        public IEnumerable<TaxRateDetail> Details => _details;

        /// <summary>
        /// Adds one bracket: income from fromAmount to toAmount is taxed at rate.
        /// </summary>
        public void AddDetails(decimal fromAmount, decimal toAmount, decimal rate)
        {
            _details.Add(new TaxRateDetail(fromAmount, toAmount, rate));
        }
    }
}
