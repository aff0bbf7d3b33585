/*
 * Data shapes for currencies and their prices. GnCurrencyParamModel wraps a single CurrencyModel.
 * CurrencyPriceModel extends CurrencyPriceParamModel, so every price result carries the request
 * fields (Code, CurrencyCode, Price, Summery, FromDateLocal, FromTime) plus CurrencyName,
 * DecimalCount and FromDate.
 */
using System;

namespace RENNOTIA.Valtelix.UI.Models
{
    public class GnCurrencyParamModel
    {
        public CurrencyModel Currency { get; set; }
    }
    public class CurrencyRateModel
    {
        public long Id { get; set; }
        public string Name { get; set; }
        public string AzDateTime { get; set; }
        public string AzTime { get; set; }
        public decimal PriceInReal { get; set; }
        public string Tozihat { get; set; }
        public int DecimalCount { get; set; }
    }
    public class CurrencyPriceParamModel
    {
        public long Code { get; set; }
        public long CurrencyCode { get; set; }
        public decimal Price { get; set; }
        public string Summery { get; set; }
        public string FromDateLocal { get; set; }
        public string FromTime { get; set; }
    }
    public class CurrencyPriceModel : CurrencyPriceParamModel
    {
        public string CurrencyName { get; set; }
        public int DecimalCount { get; set; }
        /// <summary>
        /// A nullable DateTime sitting beside the inherited FromDateLocal and FromTime strings;
        /// null means no value, and neither class keeps the two forms in step.
        /// </summary>
        public Nullable<DateTime> FromDate { get; set; }
    }
}
