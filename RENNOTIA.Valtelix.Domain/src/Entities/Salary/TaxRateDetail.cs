using System.ComponentModel.DataAnnotations.Schema;

namespace RENNOTIA.Valtelix.Domain.Entities.Salary
{
    /// <summary>
    /// One bracket of a tax rate table, stored in Hd_TaxRatesDetail; the repository numbers it on
    /// insert.
    /// </summary>
    [Table("Hd_TaxRatesDetail")]
    public class TaxRateDetail
    {
        public TaxRateDetail(decimal fromAmount, decimal toAmount, decimal rate)
        {
            FromAmount = fromAmount;
            ToAmount = toAmount;
            Rate = rate;
        }

        public int Code { get; set; }
        public decimal FromAmount { get; set; }
        public decimal ToAmount { get; set; }
        public decimal Rate { get; set; }
    }
}
